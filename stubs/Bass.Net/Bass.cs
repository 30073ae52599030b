// Stand-in for the BASS audio library and its .NET wrapper (Un4seen.Bass): the enums, the info
// classes and the static Bass class the player calls, plus the tags add-on. There is no sound
// output: each channel's thread decodes at real-time pace and drops the samples (see Channel.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace Un4seen.Bass
{
	[Flags]
	public enum BASSInit
	{
		BASS_DEVICE_DEFAULT = 0
	}

	[Flags]
	public enum BASSStream
	{
		BASS_DEFAULT = 0,
		BASS_SAMPLE_SOFTWARE = 16,
		BASS_SAMPLE_FLOAT = 256
	}

	public enum BASSActive
	{
		BASS_ACTIVE_STOPPED = 0,
		BASS_ACTIVE_PLAYING = 1
	}

	public enum BASSConfig
	{
		BASS_CONFIG_NET_TIMEOUT = 11,
		BASS_CONFIG_NET_PROXY = 17
	}

	public enum BASSData
	{
		BASS_DATA_FFT1024 = unchecked((int)0x80000001)
	}

	public enum BASSChannelType
	{
		BASS_CTYPE_STREAM_OGG = 0x10002,
		BASS_CTYPE_STREAM_MP3 = 0x10005
	}

	public enum BASSFXType
	{
		BASS_FX_PARAMEQ = 7
	}

	public sealed class BASS_CHANNELINFO
	{
		public BASSChannelType ctype;
	}

	/// <summary>A peaking equalizer band: centre in Hz, bandwidth in semitones, gain in dB (-15 to 15).</summary>
	public sealed class BASS_FXPARAMEQ
	{
		public float fCenter;
		public float fBandwidth;
		public float fGain;

		public BASS_FXPARAMEQ(float center, float bandwidth, float gain)
		{
			fCenter = center;
			fBandwidth = bandwidth;
			fGain = gain;
		}
	}

	/// <summary>Accepted by BASS_StreamCreateURL; the stand-in never calls it.</summary>
	public delegate void DOWNLOADPROC(IntPtr buffer, int length, IntPtr user);

	public sealed class Bass
	{
		// One numbering for channels, effects and encoders. Failures return 0 (or false, -1, null).
		private static readonly Dictionary<int, object> handles = new Dictionary<int, object>();
		private static int lastHandle;
		private static bool initialized;
		private static int netTimeout = 5000;
		private static string proxy;

		private Bass()
		{
		}

		internal static int Add(object item)
		{
			lock (handles)
			{
				handles[++lastHandle] = item;
				return lastHandle;
			}
		}

		internal static T Get<T>(int handle) where T : class
		{
			lock (handles)
			{
				object item;
				handles.TryGetValue(handle, out item);
				return item as T;
			}
		}

		internal static T Remove<T>(int handle) where T : class
		{
			lock (handles)
			{
				T item = Get<T>(handle);
				if (item != null)
					handles.Remove(handle);
				return item;
			}
		}

		public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
		{
			lock (handles)
			{
				bool first = !initialized;
				initialized = true;
				return first;
			}
		}

		public static bool BASS_SetConfig(BASSConfig option, int newValue)
		{
			if (option != BASSConfig.BASS_CONFIG_NET_TIMEOUT)
				return false;
			netTimeout = Math.Max(1, newValue);
			return true;
		}

		/// <summary>NET_PROXY: an ANSI "[user:pass@]host:port", copied at once; IntPtr.Zero means the system proxy.</summary>
		public static bool BASS_SetConfigPtr(BASSConfig option, IntPtr newValue)
		{
			if (option != BASSConfig.BASS_CONFIG_NET_PROXY)
				return false;
			proxy = newValue == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(newValue);
			return true;
		}

		public static int BASS_StreamCreateURL(string url, int offset, BASSStream flags, DOWNLOADPROC proc, IntPtr user)
		{
			NetStream net = null;
			try
			{
				if (!initialized)
					return 0;
				net = new NetStream(url, netTimeout, proxy);
				bool ogg = net.ContentType.Contains("ogg") || net.StartsWith("OggS");
				return Add(new Channel(new Decoder(net, ogg, true), net, flags));
			}
			catch (Exception e)
			{
				// An error status comes with a response that holds the connection.
				WebException web = e as WebException;
				if (web != null && web.Response != null)
					web.Response.Close();
				if (net != null)
					net.Dispose();
				return 0;
			}
		}

		public static int BASS_StreamCreateFile(string file, long offset, long length, BASSStream flags)
		{
			Stream stream = null;
			try
			{
				if (!initialized)
					return 0;
				stream = File.OpenRead(file);
				byte[] magic = new byte[4];
				bool ogg = stream.Read(magic, 0, 4) == 4 && Encoding.ASCII.GetString(magic) == "OggS";
				stream.Position = 0;
				return Add(new Channel(new Decoder(stream, ogg, false), null, flags));
			}
			catch (Exception)
			{
				if (stream != null)
					stream.Dispose();
				return 0;
			}
		}

		/// <summary>Frees the channel with its effects; its encoders stop.</summary>
		public static bool BASS_StreamFree(int handle)
		{
			Channel channel = Remove<Channel>(handle);
			if (channel == null)
				return false;
			lock (handles)
			{
				List<int> effects = new List<int>();
				foreach (KeyValuePair<int, object> pair in handles)
				{
					PeakingEq effect = pair.Value as PeakingEq;
					if (effect != null && effect.Owner == channel)
						effects.Add(pair.Key);
				}
				foreach (int fx in effects)
					handles.Remove(fx);
			}
			channel.Free();
			return true;
		}

		public static bool BASS_ChannelPlay(int handle, bool restart)
		{
			Channel channel = Get<Channel>(handle);
			return channel != null && channel.Play();
		}

		public static bool BASS_ChannelPause(int handle)
		{
			Channel channel = Get<Channel>(handle);
			return channel != null && channel.Halt(true);
		}

		public static bool BASS_ChannelStop(int handle)
		{
			Channel channel = Get<Channel>(handle);
			return channel != null && channel.Halt(false);
		}

		public static BASSActive BASS_ChannelIsActive(int handle)
		{
			Channel channel = Get<Channel>(handle);
			return channel != null && channel.Playing ? BASSActive.BASS_ACTIVE_PLAYING : BASSActive.BASS_ACTIVE_STOPPED;
		}

		/// <summary>Volume 0-100; -1 keeps it. The frequency and the panning are ignored.</summary>
		public static bool BASS_ChannelSetAttributes(int handle, int freq, int volume, int panning)
		{
			Channel channel = Get<Channel>(handle);
			if (channel == null)
				return false;
			if (volume >= 0)
				channel.Volume = Math.Min(100, volume);
			return true;
		}

		/// <summary>The panning is always 0 (centre).</summary>
		public static bool BASS_ChannelGetAttributes(int handle, ref int freq, ref int volume, ref int panning)
		{
			Channel channel = Get<Channel>(handle);
			if (channel == null)
				return false;
			freq = channel.Freq;
			volume = channel.Volume;
			panning = 0;
			return true;
		}

		public static long BASS_ChannelGetPosition(int handle)
		{
			Channel channel = Get<Channel>(handle);
			return channel != null ? channel.Position : -1;
		}

		public static long BASS_ChannelGetLength(int handle)
		{
			Channel channel = Get<Channel>(handle);
			return channel != null ? channel.Length : -1;
		}

		public static double BASS_ChannelBytes2Seconds(int handle, long pos)
		{
			Channel channel = Get<Channel>(handle);
			if (channel == null || pos < 0)
				return -1;
			return (double)pos / ((long)channel.Freq * channel.Chans * channel.BytesPerSample);
		}

		public static bool BASS_ChannelGetInfo(int handle, BASS_CHANNELINFO info)
		{
			Channel channel = Get<Channel>(handle);
			if (channel == null || info == null)
				return false;
			info.ctype = channel.CType;
			return true;
		}

		/// <summary>Only BASS_DATA_FFT1024: 512 magnitudes. Returns the bytes written.</summary>
		public static int BASS_ChannelGetData(int handle, float[] buffer, int length)
		{
			Channel channel = Get<Channel>(handle);
			if (channel == null || buffer == null || length != (int)BASSData.BASS_DATA_FFT1024)
				return -1;
			float[] magnitudes = channel.GetFft();
			int count = Math.Min(buffer.Length, magnitudes.Length);
			Array.Copy(magnitudes, buffer, count);
			return count * sizeof(float);
		}

		/// <summary>The icy-* response headers as "name:value", null when there are none.</summary>
		public static string[] BASS_ChannelGetTagsICY(int handle)
		{
			NetStream net = NetOf(handle);
			return net != null ? net.IcyTags : null;
		}

		/// <summary>The status line and all response headers ("Name: value"), null for file streams.</summary>
		public static string[] BASS_ChannelGetTagsHTTP(int handle)
		{
			NetStream net = NetOf(handle);
			return net != null ? net.HttpTags : null;
		}

		/// <summary>No WMA in the stand-in.</summary>
		public static string[] BASS_ChannelGetTagsWMA(int handle)
		{
			return null;
		}

		/// <summary>The latest ICY metadata text, e.g. "StreamTitle='Artist - Title';", null before the first.</summary>
		public static string BASS_ChannelGetTagsMETA(int handle)
		{
			NetStream net = NetOf(handle);
			return net != null ? net.Metadata : null;
		}

		private static NetStream NetOf(int handle)
		{
			Channel channel = Get<Channel>(handle);
			return channel != null ? channel.Net : null;
		}

		public static int BASS_ChannelSetFX(int handle, BASSFXType type, int priority)
		{
			Channel channel = Get<Channel>(handle);
			if (channel == null || type != BASSFXType.BASS_FX_PARAMEQ)
				return 0;
			PeakingEq effect = new PeakingEq(channel);
			lock (channel.Effects)
				channel.Effects.Add(effect);
			return Add(effect);
		}

		public static bool BASS_ChannelRemoveFX(int handle, int fx)
		{
			Channel channel = Get<Channel>(handle);
			PeakingEq effect = Get<PeakingEq>(fx);
			if (channel == null || effect == null || effect.Owner != channel)
				return false;
			Remove<PeakingEq>(fx);
			lock (channel.Effects)
				channel.Effects.Remove(effect);
			return true;
		}

		public static bool BASS_FXSetParameters(int fx, object par)
		{
			PeakingEq effect = Get<PeakingEq>(fx);
			BASS_FXPARAMEQ eq = par as BASS_FXPARAMEQ;
			if (effect == null || eq == null || !(eq.fCenter > 0) || !(eq.fBandwidth > 0) || float.IsNaN(eq.fGain))
				return false;
			effect.SetParameters(eq.fCenter, eq.fBandwidth, eq.fGain);
			return true;
		}
	}
}

namespace Un4seen.Bass.AddOn.Tags
{
	public sealed class TAG_INFO
	{
		public string title = String.Empty;
		public string artist = String.Empty;
		public string album = String.Empty;

		/// <summary>The file name or address is not kept.</summary>
		public TAG_INFO(string filename)
		{
		}
	}

	public static class BassTags
	{
		private const string TitleKey = "StreamTitle='";
		private const string NameKey = "icy-name:";

		/// <summary>
		/// Artist and title from the latest StreamTitle ("Artist - Title", split at the first " - ",
		/// else all is the title), album from icy-name. True when anything was found.
		/// </summary>
		public static bool BASS_TAG_GetFromURL(int stream, TAG_INFO tags)
		{
			tags.title = String.Empty;
			tags.artist = String.Empty;
			tags.album = String.Empty;
			string meta = Bass.BASS_ChannelGetTagsMETA(stream);
			int start = meta != null ? meta.IndexOf(TitleKey, StringComparison.OrdinalIgnoreCase) : -1;
			if (start >= 0)
			{
				start += TitleKey.Length;
				// The value ends at "';" (it may hold apostrophes itself), else at the last quote.
				int end = meta.IndexOf("';", start, StringComparison.Ordinal);
				if (end < 0)
					end = meta.LastIndexOf('\'');
				if (end < start)
					end = meta.Length;
				string value = meta.Substring(start, end - start);
				int dash = value.IndexOf(" - ", StringComparison.Ordinal);
				tags.artist = dash >= 0 ? value.Substring(0, dash).Trim() : String.Empty;
				tags.title = value.Substring(dash >= 0 ? dash + 3 : 0).Trim();
			}
			string[] icy = Bass.BASS_ChannelGetTagsICY(stream);
			if (icy != null)
			{
				foreach (string tag in icy)
				{
					if (tag.StartsWith(NameKey, StringComparison.OrdinalIgnoreCase))
					{
						tags.album = tag.Substring(NameKey.Length).Trim();
						break;
					}
				}
			}
			return tags.title.Length > 0 || tags.artist.Length > 0 || tags.album.Length > 0;
		}
	}

	public static class ChannelInfo
	{
		public static string GetCtypeName(BASSChannelType ctype)
		{
			switch (ctype)
			{
				case BASSChannelType.BASS_CTYPE_STREAM_MP3:
					return "MP3";
				case BASSChannelType.BASS_CTYPE_STREAM_OGG:
					return "OGG";
				default:
					return "Unknown";
			}
		}
	}
}
