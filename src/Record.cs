using System;
using System.IO;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Enc;
using Un4seen.Bass.Misc;

namespace Webradio2
{
	/// <summary>
	/// Records the playing stream into the recording folder with the encoder of the record
	/// settings, one file a title when the stream is split.
	/// </summary>
	public class Record
	{
		private readonly MainForm mainForm;
		private BaseEncoder encoder;
		private int customEncoder;
		private int stream;
		private string title;
		private bool recording = false;

		public Record(MainForm mainForm)
		{
			this.mainForm = mainForm;
		}

		/// <summary>
		/// True while the recorded stream and its encoder run: freeing the stream (another
		/// station, Stop playing) stops its encoder and so ends the recording.
		/// </summary>
		public bool Recording
		{
			get
			{
				return recording && Bass.BASS_ChannelIsActive(stream) != BASSActive.BASS_ACTIVE_STOPPED
					&& (encoder != null ? encoder.IsActive : BassEnc.BASS_Encode_IsActive(customEncoder) != BASSActive.BASS_ACTIVE_STOPPED);
			}
		}

		public void Start(RadioBass radioBass, bool split)
		{
			stream = radioBass.GetStream;
			title = radioBass.GetStationInfo.Artist + " - " + radioBass.GetStationInfo.Title;
			using (FormRecSettings settings = new FormRecSettings(mainForm))
			{
				string folder = settings.RecordingFolder.Replace('\\', Path.DirectorySeparatorChar);
				Directory.CreateDirectory(folder);
				string file = Path.Combine(folder, FileName(title) + settings.Outfile_ext);
				recording = StartEncoder(settings, file);
			}
		}

		private bool StartEncoder(FormRecSettings settings, string file)
		{
			encoder = null;
			customEncoder = 0;
			if (settings.Encoder.Equals("Custom"))
			{
				CustomEncoder custom = settings.CustomEncoder;
				if (custom == null)
					return false;
				string cmdline = "\"" + custom.ExecutablePath + "\" " + custom.Arguments + " \"" + file + "\"";
				customEncoder = BassEnc.BASS_Encode_Start(stream, cmdline, (BASSEncode)settings.OutputSampleDataFlag, null, IntPtr.Zero);
				return customEncoder != 0;
			}
			if (settings.Encoder.Equals("OGG"))
			{
				encoder = new EncoderOGG(stream)
				{
					OGG_Bitrate = settings.Ogg_bitrate,
					OGG_Quality = settings.Ogg_quality,
					OGG_UseQualityMode = settings.Ogg_bitrate <= 0
				};
			}
			else
			{
				// Lame is also the encoder of a fresh install, whose settings name none.
				encoder = new EncoderLAME(stream)
				{
					LAME_Bitrate = settings.Lame_bitrate,
					LAME_Mode = settings.Lame_mode,
					LAME_Quality = settings.Lame_quality,
					LAME_UseVBR = settings.GetLameTarget().Equals("quality")
				};
			}
			encoder.OutputFile = file;
			return encoder.Start(null, IntPtr.Zero, false);
		}

		/// <summary>
		/// Starts a new file when the title of the stream has changed.
		/// </summary>
		public void Split(RadioBass radioBass, bool split)
		{
			if (!split || !recording)
				return;
			string newTitle = radioBass.GetStationInfo.Artist + " - " + radioBass.GetStationInfo.Title;
			if (newTitle.Equals(title) && radioBass.GetStream == stream)
				return;
			Stop(stream);
			Start(radioBass, split);
		}

		public void Stop(int stream)
		{
			if (encoder != null)
				encoder.Stop();
			if (customEncoder != 0)
				BassEnc.BASS_Encode_Stop(customEncoder);
			encoder = null;
			customEncoder = 0;
			recording = false;
		}

		/// <summary>
		/// The title without the characters that a file name cannot hold.
		/// </summary>
		internal static string FileName(string title)
		{
			foreach (char c in "\\/:*?\"<>|")
				title = title.Replace(c.ToString(), String.Empty);
			foreach (char c in Path.GetInvalidFileNameChars())
				title = title.Replace(c.ToString(), String.Empty);
			return title.Trim();
		}
	}
}
