using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The player, Bass and the forms share static state and one display: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Webradio2.Tests
{
	/// <summary>
	/// The radio stand-in server on a free port of this machine, started once for all tests.
	/// </summary>
	internal static class TestRadio
	{
		private static Webradio2.Stubs.RadioServer server;
		private static int port;

		public static string Url(string path)
		{
			if (server == null)
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				server = new Webradio2.Stubs.RadioServer(Path.Combine(dir, "radio.xml"), Path.Combine(dir, "tone.mp3"), "1.0.0.0", 1.5) { Log = TextWriter.Null };
				port = server.Start(0);
			}
			return "http://127.0.0.1:" + port + path;
		}

		public static string ConfigFile(string name)
		{
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "config"));
			return Path.Combine(Path.Combine(Application.StartupPath, "config"), name);
		}

		/// <summary>
		/// Runs the message loop until the condition holds or the seconds have passed.
		/// </summary>
		public static bool WaitFor(Func<bool> condition, double seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			return condition();
		}
	}
}
