// Stand-in for the BASS audio library: the sources of its streams. An HTTP connection that strips
// the ICY metadata out of the audio, and the decoders: MP3 by NLayer, Ogg Vorbis by NVorbis.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using NLayer;
using NVorbis;

namespace Un4seen.Bass
{
	/// <summary>The audio of one HTTP (SHOUTcast/Icecast) response, read by the channel's thread.</summary>
	internal sealed class NetStream : Stream
	{
		private readonly HttpWebRequest request;
		private readonly HttpWebResponse response;
		private readonly Stream body;
		private readonly int metaInterval;
		private int untilMeta;
		private byte[] peeked;
		private int peekedPos;
		private long position;
		private volatile bool ended;

		public NetStream(string url, int timeout, string proxy)
		{
			request = (HttpWebRequest)WebRequest.Create(url);
			request.Headers["Icy-MetaData"] = "1";
			request.UserAgent = "Webradio2 (BASS stand-in)";
			request.AllowReadStreamBuffering = false;
			request.KeepAlive = false;
			request.Timeout = timeout;
			request.ReadWriteTimeout = timeout;
			request.Proxy = CreateProxy(proxy);
			response = (HttpWebResponse)request.GetResponse();
			body = response.GetResponseStream();
			ContentType = response.ContentType != null ? response.ContentType.ToLowerInvariant() : String.Empty;
			List<string> http = new List<string>();
			http.Add(String.Format("HTTP/{0} {1} {2}", response.ProtocolVersion, (int)response.StatusCode, response.StatusDescription));
			List<string> icy = new List<string>();
			foreach (string key in response.Headers.AllKeys)
			{
				http.Add(key + ": " + response.Headers[key]);
				if (key.StartsWith("icy-", StringComparison.OrdinalIgnoreCase))
					icy.Add(key + ":" + response.Headers[key]);
			}
			HttpTags = http.ToArray();
			IcyTags = icy.Count > 0 ? icy.ToArray() : null;
			int.TryParse(response.Headers["icy-metaint"], out metaInterval);
			untilMeta = metaInterval;
		}

		public string ContentType { get; private set; }

		public string[] HttpTags { get; private set; }

		public string[] IcyTags { get; private set; }

		/// <summary>The latest ICY metadata text, null before the first.</summary>
		public string Metadata { get; private set; }

		public bool Ended
		{
			get { return ended; }
		}

		public override bool CanRead
		{
			get { return true; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return false; }
		}

		public override long Length
		{
			get { throw new NotSupportedException(); }
		}

		public override long Position
		{
			get { return position; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>Whether the audio starts with magic; the bytes are read again afterwards.</summary>
		public bool StartsWith(string magic)
		{
			byte[] head = new byte[magic.Length];
			int count = ReadFully(this, head, head.Length);
			bool match = count == head.Length && Encoding.ASCII.GetString(head) == magic;
			Array.Resize(ref head, count);
			peeked = head;
			// NLayer skips by Position on a stream it cannot seek: count the bytes again.
			position = 0;
			return match;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (count <= 0)
				return 0;
			if (peeked != null && peekedPos < peeked.Length)
			{
				int n = Math.Min(count, peeked.Length - peekedPos);
				Array.Copy(peeked, peekedPos, buffer, offset, n);
				peekedPos += n;
				position += n;
				return n;
			}
			int read = 0;
			try
			{
				if (metaInterval > 0 && untilMeta == 0)
				{
					ReadMetadata();
					untilMeta = metaInterval;
				}
				read = body.Read(buffer, offset, metaInterval > 0 ? Math.Min(count, untilMeta) : count);
			}
			catch (Exception)
			{
				// A read timeout, a reset connection or Dispose: the end of the data.
			}
			ended |= read == 0;
			untilMeta -= read;
			position += read;
			return read;
		}

		/// <summary>One length byte, then that many 16-byte units of text padded with zeros.</summary>
		private void ReadMetadata()
		{
			int units = body.ReadByte();
			byte[] block = new byte[Math.Max(0, units) * 16];
			if (units < 0 || ReadFully(body, block, block.Length) < block.Length)
				throw new EndOfStreamException();
			int end = block.Length;
			while (end > 0 && block[end - 1] == 0)
				end--;
			if (end == 0)
				return;
			try
			{
				Metadata = new UTF8Encoding(false, true).GetString(block, 0, end);
			}
			catch (ArgumentException)
			{
				// Not UTF-8: Latin-1, what most SHOUTcast servers send.
				Metadata = Encoding.GetEncoding(28591).GetString(block, 0, end);
			}
		}

		private static int ReadFully(Stream stream, byte[] buffer, int count)
		{
			int done = 0;
			int read;
			while (done < count && (read = stream.Read(buffer, done, count - done)) > 0)
				done += read;
			return done;
		}

		/// <summary>null: the system proxy; "": none; else "[user:pass@]host:port".</summary>
		private static IWebProxy CreateProxy(string setting)
		{
			if (setting == null)
				return WebRequest.DefaultWebProxy;
			if (setting.Trim().Length == 0)
				return null;
			int at = setting.LastIndexOf('@');
			WebProxy proxy = new WebProxy("http://" + setting.Substring(at + 1).Trim() + "/");
			if (at > 0)
			{
				string[] user = setting.Substring(0, at).Split(new[] { ':' }, 2);
				proxy.Credentials = new NetworkCredential(user[0], user.Length > 1 ? user[1] : String.Empty);
			}
			return proxy;
		}

		protected override void Dispose(bool disposing)
		{
			ended = true;
			try
			{
				request.Abort();
				response.Close();
			}
			catch (Exception)
			{
			}
			base.Dispose(disposing);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override void Flush()
		{
		}
	}

	/// <summary>Interleaved float frames from an MP3 (NLayer) or Ogg Vorbis (NVorbis) source.</summary>
	internal sealed class Decoder : IDisposable
	{
		private readonly Stream source;
		private readonly bool continuous;
		private readonly VorbisReader ogg;
		private MpegFile mp3;

		/// <param name="continuous">A network stream: the length is unknown, MP3 decoding goes on after a stop.</param>
		public Decoder(Stream source, bool isOgg, bool continuous)
		{
			this.source = source;
			this.continuous = continuous;
			IsOgg = isOgg;
			if (isOgg)
			{
				ogg = new VorbisReader(source, true);
				SampleRate = ogg.SampleRate;
				Channels = ogg.Channels;
				TotalFrames = continuous ? -1 : ogg.TotalSamples;
			}
			else
			{
				mp3 = new MpegFile(source);
				SampleRate = mp3.SampleRate;
				Channels = mp3.Channels;
				TotalFrames = continuous ? -1 : mp3.Length / sizeof(float) / Math.Max(1, Channels);
			}
			if (SampleRate <= 0 || Channels <= 0)
				throw new InvalidDataException("no audio");
		}

		public bool IsOgg { get; private set; }

		public int SampleRate { get; private set; }

		public int Channels { get; private set; }

		/// <summary>The frames of a file, -1 for a network stream.</summary>
		public long TotalFrames { get; private set; }

		/// <summary>Reads up to frames frames; 0 at the end (also when the format changes).</summary>
		public int ReadFrames(float[] buffer, int frames)
		{
			int count = frames * Channels;
			int read;
			if (ogg != null)
			{
				read = ogg.ReadSamples(buffer, 0, count);
				// A chained Ogg file or an Icecast radio starts a new logical stream for the next song.
				if (read == 0 && ogg.FindNextStream() && !ogg.SwitchStreams(ogg.Streams.Count - 1))
					read = ogg.ReadSamples(buffer, 0, count);
			}
			else
			{
				read = mp3.ReadSamples(buffer, 0, count);
				// NLayer stops at the frame count of an Info/Xing header, which a radio may send
				// again: while data keeps coming, decoding starts anew on the rest of the stream.
				for (int attempt = 0; read == 0 && continuous && attempt < 3 && !((NetStream)source).Ended; attempt++)
				{
					mp3 = new MpegFile(source);
					if (mp3.Channels != Channels || mp3.SampleRate != SampleRate)
						return 0;
					read = mp3.ReadSamples(buffer, 0, count);
				}
			}
			return read / Channels;
		}

		public void Dispose()
		{
			try
			{
				if (ogg != null)
					ogg.Dispose();
				if (mp3 != null)
					mp3.Dispose();
				source.Dispose();
			}
			catch (Exception)
			{
			}
		}
	}
}
