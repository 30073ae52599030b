// Stand-in for the SHOUTcast directory, the radio stations and the update server:
// a minimal HTTP/1.0 server on 127.0.0.1 that answers both proxy requests (absolute URLs)
// and plain ones (path and Host header).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;

namespace Webradio2.Stubs
{
	public sealed class RadioServer
	{
		private const int MetaInt = 8192;
		private const string XmlHead = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n";
		private static readonly int[] Rates1 = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
		private static readonly int[] Rates2 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };
		private static readonly int[] Freqs = { 44100, 48000, 32000 };

		private readonly RadioData data;
		private readonly byte[] mp3;
		private readonly byte[] audio;
		private readonly int bytesPerSecond;
		private readonly string version;
		private readonly double titleSeconds;
		private readonly object logLock = new object();
		private TcpListener listener;
		private int port;

		/// <summary>Where each request is logged, one line each; Console.Out unless set.</summary>
		public TextWriter Log = Console.Out;

		public RadioServer(string dataFile, string mp3File, string version, double titleSeconds)
		{
			data = RadioData.Load(dataFile);
			mp3 = File.ReadAllBytes(mp3File);
			this.version = version;
			this.titleSeconds = titleSeconds > 0 ? titleSeconds : 5;
			int start;
			int end;
			double seconds = Mp3Frames(mp3, out start, out end);
			audio = new byte[end - start];
			Array.Copy(mp3, start, audio, 0, audio.Length);
			bytesPerSecond = seconds > 0 ? (int)(audio.Length / seconds) : 16000;
		}

		/// <summary>Listens on 127.0.0.1; port 0 takes any free port. Returns the port.</summary>
		public int Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			this.port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Thread accept = new Thread(new ThreadStart(AcceptLoop));
			accept.IsBackground = true;
			accept.Start();
			return this.port;
		}

		private void AcceptLoop()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				Thread thread = new Thread(new ParameterizedThreadStart(Serve));
				thread.IsBackground = true;
				thread.Start(client);
			}
		}

		private void Serve(object state)
		{
			TcpClient client = (TcpClient)state;
			try
			{
				client.NoDelay = true;
				client.ReceiveTimeout = 10000;
				client.SendTimeout = 60000;
				NetworkStream stream = client.GetStream();
				Handle(stream);
				stream.Flush();
			}
			catch (Exception)
			{
				// the client went away
			}
			finally
			{
				client.Close();
			}
		}

		private void Handle(NetworkStream stream)
		{
			string[] lines = ReadHead(stream);
			if (lines == null || lines[0].Length == 0)
				return;
			// "METHOD TARGET HTTP/x.y"; the target may hold raw spaces (an unescaped genre)
			string line = lines[0];
			int first = line.IndexOf(' ');
			if (first < 0)
			{
				Send(stream, "400 Bad Request", "text/plain", Encoding.ASCII.GetBytes("bad request"));
				return;
			}
			string target = line.Substring(first + 1);
			int last = target.LastIndexOf(' ');
			if (last >= 0 && target.Substring(last + 1).StartsWith("HTTP/", StringComparison.OrdinalIgnoreCase))
				target = target.Substring(0, last);

			Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			for (int i = 1; i < lines.Length; i++)
			{
				int colon = lines[i].IndexOf(':');
				if (colon > 0)
					headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
			}

			bool proxy = target.StartsWith("http://", StringComparison.OrdinalIgnoreCase);
			string host;
			string pathAndQuery = target;
			if (proxy)
			{
				string rest = target.Substring(7);
				int slash = rest.IndexOf('/');
				host = slash < 0 ? rest : rest.Substring(0, slash);
				pathAndQuery = slash < 0 ? "/" : rest.Substring(slash);
			}
			else if (!headers.TryGetValue("Host", out host) || host.Length == 0)
			{
				host = "127.0.0.1:" + port;
			}

			WriteLog(line.Substring(0, first) + " " + target + (proxy ? " [proxy]" : " [direct]"));

			int q = pathAndQuery.IndexOf('?');
			string path = q < 0 ? pathAndQuery : pathAndQuery.Substring(0, q);
			string query = q < 0 ? "" : pathAndQuery.Substring(q + 1);
			string metaHeader;
			bool wantsMeta = headers.TryGetValue("Icy-MetaData", out metaHeader) && metaHeader == "1";

			if (Is(path, "/sbin/newxml.phtml"))
			{
				string genre = GenreOf(query);
				string xml = genre == null ? GenreList() : StationList(genre);
				Send(stream, "200 OK", "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(xml));
			}
			else if (Is(path, "/sbin/shoutcast-playlist.pls") || Is(path, "/sbin/shoutcast-playlist.asx"))
			{
				RadioStation station = data.FindStation(Param(query, "rn"));
				if (station == null)
					NotFound(stream);
				else if (path.EndsWith(".pls", StringComparison.OrdinalIgnoreCase))
					Send(stream, "200 OK", "audio/x-scpls", Encoding.UTF8.GetBytes(Pls(station, host)));
				else
					Send(stream, "200 OK", "video/x-ms-asf", Encoding.UTF8.GetBytes(Asx(station, host)));
			}
			else if (path.StartsWith("/stream/", StringComparison.OrdinalIgnoreCase))
			{
				string[] parts = path.Substring(8).Split('/');
				RadioStation station = parts.Length == 2 ? data.FindStation(parts[0]) : null;
				int entry;
				if (station == null || !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out entry)
					|| entry < 1 || entry > station.Entries)
					NotFound(stream);
				else
					SendStream(stream, station, wantsMeta);
			}
			else if (Is(path, "/file/tone.mp3"))
			{
				Send(stream, "200 OK", "audio/mpeg", mp3);
			}
			else if (Is(path, "/version.aspx"))
			{
				// The update check always answers the version given on the command line.
				Send(stream, "200 OK", "text/plain", Encoding.ASCII.GetBytes(version));
			}
			else
			{
				NotFound(stream);
			}
		}

		private static bool Is(string path, string name)
		{
			return path.Equals(name, StringComparison.OrdinalIgnoreCase);
		}

		private string GenreList()
		{
			StringBuilder sb = new StringBuilder(XmlHead + "<genrelist>\n");
			foreach (RadioGenre genre in data.Genres)
				sb.Append("<genre name=\"").Append(SecurityElement.Escape(genre.Name)).Append("\"/>\n");
			return sb.Append("</genrelist>\n").ToString();
		}

		/// <summary>An unknown genre gives an empty list.</summary>
		private string StationList(string name)
		{
			RadioGenre genre = data.FindGenre(name);
			if (genre == null)
				return XmlHead + "<stationlist/>\n";
			StringBuilder sb = new StringBuilder(XmlHead + "<stationlist>\n");
			foreach (RadioStation s in genre.Stations)
			{
				sb.Append("<station name=\"").Append(SecurityElement.Escape(s.Name))
					.Append("\" id=\"").Append(SecurityElement.Escape(s.Id))
					.Append("\" br=\"").Append(s.Bitrate.ToString(CultureInfo.InvariantCulture)).Append("\"/>\n");
			}
			return sb.Append("</stationlist>\n").ToString();
		}

		private static string Pls(RadioStation station, string host)
		{
			StringBuilder sb = new StringBuilder("[playlist]\n");
			sb.Append("numberofentries=").Append(station.Entries).Append('\n');
			for (int i = 1; i <= station.Entries; i++)
			{
				// Unlike a real playlist, which points at the station's own servers, every entry
				// points back to this server through the host of the request.
				sb.Append("File").Append(i).Append("=http://").Append(host).Append("/stream/")
					.Append(station.Id).Append('/').Append(i).Append('\n');
				sb.Append("Title").Append(i).Append('=').Append(station.Name).Append('\n');
				sb.Append("Length").Append(i).Append("=-1\n");
			}
			return sb.Append("Version=2\n").ToString();
		}

		private static string Asx(RadioStation station, string host)
		{
			StringBuilder sb = new StringBuilder("<asx version=\"3.0\">\n");
			sb.Append("<title>").Append(SecurityElement.Escape(station.Name)).Append("</title>\n");
			for (int i = 1; i <= station.Entries; i++)
			{
				sb.Append("<entry><title>").Append(SecurityElement.Escape(station.Name)).Append("</title>")
					.Append("<ref href=\"").Append(SecurityElement.Escape("http://" + host + "/stream/" + station.Id + "/" + i))
					.Append("\"/></entry>\n");
			}
			return sb.Append("</asx>\n").ToString();
		}

		// The ICY stream: the MP3 looped forever at its bitrate, after a burst of about one second.
		private void SendStream(NetworkStream stream, RadioStation station, bool meta)
		{
			// Unlike a real station, every station here sends the same frames of tone.mp3, looped
			// and paced by that file's own bitrate rather than the br it advertises in icy-br.
			// When metadata is asked for, a block with the current title follows every 8192 audio
			// bytes, and the title moves on after every titleSeconds of audio sent.
			StringBuilder sb = new StringBuilder("HTTP/1.0 200 OK\r\n");
			sb.Append("Content-Type: audio/mpeg\r\n");
			sb.Append("icy-name: ").Append(station.Name).Append("\r\n");
			sb.Append("icy-br: ").Append(station.Bitrate).Append("\r\n");
			if (meta)
				sb.Append("icy-metaint: ").Append(MetaInt).Append("\r\n");
			sb.Append("Connection: close\r\n\r\n");
			byte[] header = Encoding.UTF8.GetBytes(sb.ToString());
			stream.Write(header, 0, header.Length);

			Stopwatch clock = Stopwatch.StartNew();
			long sent = 0;
			int pos = 0;
			int untilMeta = MetaInt;
			while (true)
			{
				long allowed = bytesPerSecond + clock.ElapsedMilliseconds * bytesPerSecond / 1000;
				if (sent >= allowed)
				{
					Thread.Sleep(20);
					continue;
				}
				int n = (int)Math.Min(allowed - sent, 4096);
				n = Math.Min(n, audio.Length - pos);
				if (meta)
					n = Math.Min(n, untilMeta);
				stream.Write(audio, pos, n);
				pos = (pos + n) % audio.Length;
				sent += n;
				if (meta)
				{
					untilMeta -= n;
					if (untilMeta == 0)
					{
						// the title follows the audio time sent so far
						int index = (int)(sent / (double)bytesPerSecond / titleSeconds) % station.Titles.Count;
						byte[] block = MetaBlock(station.Titles[index]);
						stream.Write(block, 0, block.Length);
						untilMeta = MetaInt;
					}
				}
			}
		}

		private static byte[] MetaBlock(string title)
		{
			byte[] text = Encoding.UTF8.GetBytes("StreamTitle='" + title + "';");
			int blocks = Math.Min((text.Length + 15) / 16, 255);
			byte[] block = new byte[1 + blocks * 16];
			block[0] = (byte)blocks;
			Array.Copy(text, 0, block, 1, Math.Min(text.Length, blocks * 16));
			return block;
		}

		private static void Send(NetworkStream stream, string status, string contentType, byte[] body)
		{
			string header = "HTTP/1.0 " + status + "\r\nContent-Type: " + contentType
				+ "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
			byte[] h = Encoding.ASCII.GetBytes(header);
			stream.Write(h, 0, h.Length);
			stream.Write(body, 0, body.Length);
		}

		private static void NotFound(NetworkStream stream)
		{
			Send(stream, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("not found"));
		}

		private void WriteLog(string line)
		{
			lock (logLock)
			{
				Log.WriteLine(line);
				Log.Flush();
			}
		}

		// null when the query has no genre; the genre is the rest of the query, unescaped (so a
		// raw space or '&' in it stays part of it).
		private static string GenreOf(string query)
		{
			int i = query.StartsWith("genre=", StringComparison.OrdinalIgnoreCase) ? 0
				: query.IndexOf("&genre=", StringComparison.OrdinalIgnoreCase);
			if (i < 0)
				return null;
			string value = query.Substring(query.IndexOf('=', i) + 1);
			return Uri.UnescapeDataString(value).Trim();
		}

		private static string Param(string query, string name)
		{
			foreach (string pair in query.Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0 && pair.Substring(0, eq).Equals(name, StringComparison.OrdinalIgnoreCase))
					return Uri.UnescapeDataString(pair.Substring(eq + 1)).Trim();
			}
			return null;
		}

		// Reads the request line and headers up to the empty line (at most 16 KB).
		private static string[] ReadHead(NetworkStream stream)
		{
			MemoryStream buffer = new MemoryStream();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				buffer.WriteByte((byte)b);
				byte[] bytes = buffer.GetBuffer();
				long n = buffer.Length;
				if ((n >= 2 && bytes[n - 1] == '\n' && bytes[n - 2] == '\n')
					|| (n >= 4 && bytes[n - 1] == '\n' && bytes[n - 2] == '\r' && bytes[n - 3] == '\n' && bytes[n - 4] == '\r'))
					break;
				if (n > 16384)
					return null;
			}
			string text = Encoding.UTF8.GetString(buffer.ToArray()).Replace("\r", "");
			return text.TrimEnd('\n').Split('\n');
		}

		// Finds the MPEG audio frames (after any ID3v2 tag, before any ID3v1 tag) and returns
		// their playing time in seconds; start and end bound the frames, so looping them is
		// frame aligned.
		private static double Mp3Frames(byte[] mp3, out int start, out int end)
		{
			int pos = 0;
			if (mp3.Length > 10 && mp3[0] == 'I' && mp3[1] == 'D' && mp3[2] == '3')
				pos = 10 + ((mp3[6] & 0x7f) << 21 | (mp3[7] & 0x7f) << 14 | (mp3[8] & 0x7f) << 7 | (mp3[9] & 0x7f));
			while (pos + 1 < mp3.Length && !(mp3[pos] == 0xff && (mp3[pos + 1] & 0xe0) == 0xe0))
				pos++;
			start = pos;
			double seconds = 0;
			while (pos + 4 <= mp3.Length && mp3[pos] == 0xff && (mp3[pos + 1] & 0xe0) == 0xe0)
			{
				int ver = (mp3[pos + 1] >> 3) & 3;   // 3 = MPEG1, 2 = MPEG2, 0 = MPEG2.5
				int layer = (mp3[pos + 1] >> 1) & 3; // 1 = Layer III
				int rateIndex = mp3[pos + 2] >> 4;
				int freqIndex = (mp3[pos + 2] >> 2) & 3;
				int padding = (mp3[pos + 2] >> 1) & 1;
				if (ver == 1 || layer != 1 || rateIndex == 0 || rateIndex == 15 || freqIndex == 3)
					break;
				int freq = Freqs[freqIndex] >> (ver == 3 ? 0 : ver == 2 ? 1 : 2);
				int kbps = ver == 3 ? Rates1[rateIndex] : Rates2[rateIndex];
				int size = (ver == 3 ? 144 : 72) * kbps * 1000 / freq + padding;
				if (pos + size > mp3.Length)
					break;
				seconds += (ver == 3 ? 1152.0 : 576.0) / freq;
				pos += size;
			}
			end = pos;
			if (end == start)
			{
				start = 0;
				end = mp3.Length;
			}
			return seconds;
		}
	}
}
