// Stand-in for the SHOUTcast directory, the radio stations and the update server:
// RadioServer --port N --version V --title-seconds S --data radio.xml --mp3 tone.mp3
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
            string dataFile = Path.Combine(dir, "radio.xml");
            string mp3File = Path.Combine(dir, "tone.mp3");
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                if (value == null)
                {
                    return Usage();
                }
                switch (args[i])
                {
                    case "--port":
                        port = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "--version":
                        version = value;
                        break;
                    case "--title-seconds":
                        titleSeconds = double.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "--data":
                        dataFile = value;
                        break;
                    case "--mp3":
                        mp3File = value;
                        break;
                    default:
                        return Usage();
                }
                i++;
            }
            RadioServer server = new RadioServer(dataFile, mp3File, version, titleSeconds);
            port = server.Start(port);
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static int Usage()
        {
            Console.Error.WriteLine("usage: RadioServer [--port N] [--version V] [--title-seconds S] [--data FILE] [--mp3 FILE]");
            return 2;
        }
    }
}
