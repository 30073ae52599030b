// Stand-in for the SHOUTcast directory, the radio stations and the update server:
// RadioServer --port N --version V --title-seconds S, with radio.xml and tone.mp3 beside the exe.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Webradio2.Stubs
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			int port = 8080;
			string version = "1.0.0.0";
			double titleSeconds = 5;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				string value = args[i + 1];
				if (args[i] == "--port")
					port = int.Parse(value, CultureInfo.InvariantCulture);
				else if (args[i] == "--version")
					version = value;
				else if (args[i] == "--title-seconds")
					titleSeconds = double.Parse(value, CultureInfo.InvariantCulture);
				else
					return Usage();
			}
			if (args.Length % 2 != 0)
				return Usage();
			RadioServer server = new RadioServer(Path.Combine(dir, "radio.xml"), Path.Combine(dir, "tone.mp3"), version, titleSeconds);
			port = server.Start(port);
			Console.WriteLine("listening on 127.0.0.1:" + port);
			Console.Out.Flush();
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		private static int Usage()
		{
			Console.Error.WriteLine("usage: RadioServer [--port N] [--version V] [--title-seconds S]");
			return 2;
		}
	}
}
