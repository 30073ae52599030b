using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Un4seen.Bass;
using Webradio2.Playlists;
using Webradio2.Properties;

namespace Webradio2
{
	/// <summary>
	/// The player: loads a station's playlist, plays one of its streams through Bass and keeps the
	/// volume, the mute state and the station info of the playing stream.
	/// </summary>
	public class RadioBass
	{
		private readonly object sync = new object();
		private int stream = -1;
		private string[] playlist = new string[0];
		private int playlistPos = 0;
		private string originalUrl = String.Empty;
		private bool loading = false;
		private int volume = 50;
		private bool muted = false;
		private IntPtr proxyPtr = IntPtr.Zero;
		private StationInfo stationInfo = new StationInfo(String.Empty, String.Empty, String.Empty, String.Empty, 0, String.Empty);
		private string lastMeta = null;

		public void InitBass()
		{
			Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, IntPtr.Zero);
		}

		public void InitAddons()
		{
			// The network add-on: connections give up after ten seconds.
			Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_NET_TIMEOUT, 10000);
		}

		/// <summary>
		/// A .pls or .asx address is read as a playlist, anything else is played as it is. The
		/// playlist's entries are tried in turn until one plays.
		/// </summary>
		public void LoadStation(string url)
		{
			lock (sync)
			{
				originalUrl = url;
				loading = true;
				playlistPos = 0;
				playlist = new[] { url };
			}
			string[] entries;
			try
			{
				entries = GetPlaylist(url);
			}
			finally
			{
				loading = false;
			}
			lock (sync)
				playlist = entries;
			for (int i = 0; i < entries.Length; i++)
			{
				if (Play(i))
					return;
			}
		}

		internal static string[] GetPlaylist(string url)
		{
			string lower = url.ToLower();
			if (lower.Contains(".pls"))
				return PLS.ParsePls(url);
			if (lower.Contains(".asx"))
				return ASX.ParseASX(url);
			return new[] { url };
		}

		private bool Play(int pos)
		{
			string url;
			lock (sync)
			{
				loading = true;
				playlistPos = pos;
				url = playlist[pos];
			}
			try
			{
				SetProxy();
				int handle = Bass.BASS_StreamCreateURL(url, 0, BASSStream.BASS_DEFAULT, null, IntPtr.Zero);
				if (handle == 0)
					return false;
				lock (sync)
				{
					stream = handle;
					lastMeta = Bass.BASS_ChannelGetTagsMETA(handle);
					stationInfo = StreamInfo.GetStationInfo(url, handle);
					Bass.BASS_ChannelSetAttributes(handle, -1, muted ? 0 : volume, -101);
					Bass.BASS_ChannelPlay(handle, false);
				}
				return true;
			}
			finally
			{
				loading = false;
			}
		}

		/// <summary>
		/// Hands the proxy of the proxy dialog to Bass; the previous unmanaged string is freed.
		/// </summary>
		private void SetProxy()
		{
			string proxy = FormProxy.ReadProxy();
			IntPtr newPtr = proxy == null ? IntPtr.Zero : Marshal.StringToHGlobalAnsi(proxy);
			Bass.BASS_SetConfigPtr(BASSConfig.BASS_CONFIG_NET_PROXY, newPtr);
			FreeProxyPointer();
			proxyPtr = newPtr;
		}

		public void FreeProxyPointer()
		{
			if (proxyPtr != IntPtr.Zero)
				Marshal.FreeHGlobal(proxyPtr);
			proxyPtr = IntPtr.Zero;
		}

		public void GotoNext()
		{
			Goto(playlistPos + 1);
		}

		public void GotoPrevious()
		{
			Goto(playlistPos - 1);
		}

		private void Goto(int pos)
		{
			if (pos < 0 || pos >= playlist.Length)
				return;
			Stop();
			Play(pos);
		}

		public void Stop()
		{
			lock (sync)
			{
				if (stream != -1)
					Bass.BASS_StreamFree(stream);
				stream = -1;
			}
		}

		public int GetStream
		{
			get { return stream; }
		}

		/// <summary>
		/// Read again whenever the stream's title changes.
		/// </summary>
		public StationInfo GetStationInfo
		{
			get
			{
				lock (sync)
				{
					if (stream != -1)
					{
						string meta = Bass.BASS_ChannelGetTagsMETA(stream);
						if (meta != lastMeta)
						{
							lastMeta = meta;
							stationInfo = StreamInfo.GetStationInfo(playlist[playlistPos], stream);
						}
					}
					return stationInfo;
				}
			}
		}

		public int GetPlaylistPos
		{
			get { return playlistPos + 1; }
		}

		public int GetPlaylistLength
		{
			get { return playlist.Length; }
		}

		public long GetStreamPosition
		{
			get { return stream == -1 ? 0 : Bass.BASS_ChannelGetPosition(stream); }
		}

		public long GetStreamLength
		{
			get { return stream == -1 ? 0 : Bass.BASS_ChannelGetLength(stream); }
		}

		public PlayerStatus GetPlayerStatus
		{
			get
			{
				if (loading)
					return PlayerStatus.Loading;
				if (stream != -1 && Bass.BASS_ChannelIsActive(stream) != BASSActive.BASS_ACTIVE_STOPPED)
					return PlayerStatus.Playing;
				return PlayerStatus.Stopped;
			}
		}

		public string GetOriginalUrl
		{
			get { return originalUrl; }
		}

		/// <summary>
		/// Sets the volume (0 to 100) and returns the picture for it, with the thresholds of
		/// Recordings.SetVolume.
		/// </summary>
		public Bitmap SetVolume(int newVolume)
		{
			volume = newVolume;
			if (muted)
				return Resources.audio_volume_muted;
			if (stream != -1)
				Bass.BASS_ChannelSetAttributes(stream, -1, volume, -101);
			if (volume == 0)
				return Resources.audio_volume_muted;
			else if (volume < 25)
				return Resources.audio_volume_low;
			else if (volume < 75)
				return Resources.audio_volume_medium;
			else if (volume < 101)
				return Resources.audio_volume_high;
			else
				return Resources.audio_volume_medium;
		}

		public void ToggleMute()
		{
			muted = !muted;
			if (stream != -1)
				Bass.BASS_ChannelSetAttributes(stream, -1, muted ? 0 : volume, -101);
		}

		public bool IsMuted
		{
			get { return muted; }
		}
	}
}
