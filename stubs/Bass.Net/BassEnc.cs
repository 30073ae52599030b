// Stand-in for the BASS encoder add-on (Un4seen.Bass.AddOn.Enc) and the encoder classes of the .NET
// wrapper (Un4seen.Bass.Misc): a command line run through /bin/sh gets a WAV header and then the
// channel's samples on its standard input; lame and oggenc write the files.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Un4seen.Bass.AddOn.Enc;

namespace Un4seen.Bass.AddOn.Enc
{
	/// <summary>The sample size given to an encoder: 2, 4 and 6 ask for 8, 16 and 24 bits, 0 for the stream's own 16 bits.</summary>
	[Flags]
	public enum BASSEncode
	{
		BASS_ENCODE_FP_16BIT = 4
	}

	/// <summary>Accepted by BASS_Encode_Start; the stand-in never calls it.</summary>
	public delegate void ENCODEPROC(int handle, int channel, IntPtr buffer, int length, IntPtr user);

	public static class BassEnc
	{
		/// <summary>
		/// Starts "/bin/sh -c cmdline" and feeds it the channel's samples (after the equalizer) in the
		/// sample size of the flags. 0 when it cannot start.
		/// </summary>
		public static int BASS_Encode_Start(int handle, string cmdline, BASSEncode flags, ENCODEPROC proc, IntPtr user)
		{
			Channel channel = Bass.Get<Channel>(handle);
			if (channel == null)
				return 0;
			try
			{
				EncoderJob job = new EncoderJob(channel, cmdline, flags);
				lock (channel.Encoders)
					channel.Encoders.Add(job);
				return Bass.Add(job);
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>Closes the encoder's input and waits (5 s at most) for it to finish its file.</summary>
		public static bool BASS_Encode_Stop(int handle)
		{
			EncoderJob job = Bass.Remove<EncoderJob>(handle);
			if (job == null)
				return false;
			lock (job.Channel.Encoders)
				job.Channel.Encoders.Remove(job);
			job.Stop();
			return true;
		}

		/// <summary>Playing while the encoder runs: not stopped, its channel not freed, the process alive.</summary>
		public static BASSActive BASS_Encode_IsActive(int handle)
		{
			EncoderJob job = Bass.Get<EncoderJob>(handle);
			return job != null && job.IsActive ? BASSActive.BASS_ACTIVE_PLAYING : BASSActive.BASS_ACTIVE_STOPPED;
		}
	}

	/// <summary>One running encoder process.</summary>
	internal sealed class EncoderJob
	{
		private readonly object sync = new object();
		private readonly Process process;
		private readonly Stream input;
		private readonly int bits;
		private bool stopped;
		private bool failed;

		public EncoderJob(Channel channel, string cmdline, BASSEncode flags)
		{
			Channel = channel;
			// FP_8BIT (2) to FP_24BIT (6) are the sample size in bits divided by 4.
			int fp = (int)flags & 6;
			bits = fp != 0 ? fp * 4 : 16;
			// The command line goes through the environment, so that it needs no further quoting.
			ProcessStartInfo info = new ProcessStartInfo("/bin/sh", "-c \"eval \\\"$BASS_ENCODE_CMDLINE\\\"\"");
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.EnvironmentVariables["BASS_ENCODE_CMDLINE"] = cmdline;
			process = Process.Start(info);
			Drain(process.StandardOutput.BaseStream);
			Drain(process.StandardError.BaseStream);
			input = process.StandardInput.BaseStream;
			WriteHeader(channel.Freq, channel.Chans);
		}

		public Channel Channel { get; private set; }

		public bool IsActive
		{
			get
			{
				lock (sync)
					return !stopped && !process.HasExited;
			}
		}

		/// <summary>Reads and drops the output on a thread of its own (the thread pool must stay free).</summary>
		private static void Drain(Stream output)
		{
			Thread thread = new Thread(DrainOutput);
			thread.IsBackground = true;
			thread.Start(output);
		}

		private static void DrainOutput(object output)
		{
			try
			{
				((Stream)output).CopyTo(Stream.Null);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>A RIFF/WAVE header (PCM) with the largest sizes: the length is unknown.</summary>
		private void WriteHeader(int rate, int channels)
		{
			int align = channels * bits / 8;
			BinaryWriter w = new BinaryWriter(input);
			w.Write(Encoding.ASCII.GetBytes("RIFF"));
			w.Write(uint.MaxValue);
			w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			w.Write(16);
			w.Write((short)1);
			w.Write((short)channels);
			w.Write(rate);
			w.Write(rate * align);
			w.Write((short)align);
			w.Write((short)bits);
			w.Write(Encoding.ASCII.GetBytes("data"));
			w.Write(uint.MaxValue - 36);
			w.Flush();
		}

		/// <summary>Converts count float samples and writes them to the encoder.</summary>
		public void Feed(float[] samples, int count)
		{
			int bytes = bits / 8;
			byte[] data = new byte[count * bytes];
			for (int i = 0; i < count; i++)
			{
				double value = Math.Max(-1.0, Math.Min(1.0, samples[i]));
				// Little-endian signed integers; 8-bit WAV samples are unsigned.
				int scaled = (int)Math.Round(value * ((1 << (bits - 1)) - 1)) + (bits == 8 ? 128 : 0);
				for (int b = 0; b < bytes; b++)
					data[i * bytes + b] = (byte)(scaled >> (8 * b));
			}
			lock (sync)
			{
				if (stopped || failed)
					return;
				try
				{
					input.Write(data, 0, data.Length);
					input.Flush();
				}
				catch (Exception)
				{
					// The encoder quit (a broken pipe): drop the rest.
					failed = true;
				}
			}
		}

		public void Stop()
		{
			lock (sync)
			{
				if (stopped)
					return;
				stopped = true;
				try
				{
					input.Close();
				}
				catch (Exception)
				{
				}
			}
			if (process.WaitForExit(5000))
				process.Dispose();
		}
	}
}

namespace Un4seen.Bass.Misc
{
	public abstract class BaseEncoder
	{
		public enum BITRATE
		{
			kbps_8 = 8,
			kbps_16 = 16,
			kbps_24 = 24,
			kbps_32 = 32,
			kbps_40 = 40,
			kbps_48 = 48,
			kbps_56 = 56,
			kbps_64 = 64,
			kbps_80 = 80,
			kbps_96 = 96,
			kbps_112 = 112,
			kbps_128 = 128,
			kbps_144 = 144,
			kbps_160 = 160,
			kbps_192 = 192,
			kbps_224 = 224,
			kbps_256 = 256,
			kbps_320 = 320
		}

		protected BaseEncoder(int channel)
		{
			ChannelHandle = channel;
		}

		public int ChannelHandle { get; private set; }

		public string OutputFile { get; set; }

		public int EncoderHandle { get; private set; }

		public bool IsActive
		{
			get { return BassEnc.BASS_Encode_IsActive(EncoderHandle) == BASSActive.BASS_ACTIVE_PLAYING; }
		}

		public abstract string EncoderCommandLine { get; }

		/// <summary>Encodes ChannelHandle into OutputFile from 16-bit samples; paused is ignored.</summary>
		public virtual bool Start(ENCODEPROC proc, IntPtr user, bool paused)
		{
			if (IsActive || String.IsNullOrEmpty(OutputFile))
				return false;
			EncoderHandle = BassEnc.BASS_Encode_Start(ChannelHandle, EncoderCommandLine, BASSEncode.BASS_ENCODE_FP_16BIT, proc, user);
			return EncoderHandle != 0;
		}

		public virtual bool Stop()
		{
			bool stopped = BassEnc.BASS_Encode_Stop(EncoderHandle);
			EncoderHandle = 0;
			return stopped;
		}

		/// <summary>
		/// The path as one double-quoted /bin/sh word. Backslashes become slashes, as MONO_IOMAP=all
		/// reads them in the application's own paths.
		/// </summary>
		protected static string QuotePath(string path)
		{
			StringBuilder quoted = new StringBuilder("\"");
			if (path != null)
			{
				foreach (char c in path.Replace('\\', '/'))
				{
					if (c == '"' || c == '$' || c == '`')
						quoted.Append('\\');
					quoted.Append(c);
				}
			}
			return quoted.Append('"').ToString();
		}
	}

	/// <summary>MP3 through lame.</summary>
	public class EncoderLAME : BaseEncoder
	{
		public enum LAMEMode
		{
			Default,
			Stereo,
			JointStereo,
			ForcedJointStereo,
			DualMono,
			Mono
		}

		public enum LAMEQuality
		{
			Q0,
			Q1,
			Q2,
			Q3,
			Q4,
			Q5,
			Q6,
			Q7,
			Q8,
			Q9,
			Quality,
			Speed,
			None
		}

		public EncoderLAME(int channel)
			: base(channel)
		{
		}

		/// <summary>Constant bitrate in kbps (-b); 0 or less leaves lame's default.</summary>
		public int LAME_Bitrate { get; set; }

		public LAMEMode LAME_Mode { get; set; }

		public LAMEQuality LAME_Quality { get; set; }

		/// <summary>Variable bitrate: -V with the Q0..Q9 quality (4 otherwise) instead of -b.</summary>
		public bool LAME_UseVBR { get; set; }

		public override string EncoderCommandLine
		{
			get
			{
				StringBuilder line = new StringBuilder("lame --quiet");
				if (LAME_Mode != LAMEMode.Default)
				{
					// Stereo, JointStereo, ForcedJointStereo, DualMono, Mono.
					line.Append(" -m ").Append("sjfdm"[(int)LAME_Mode - 1]);
				}
				bool numbered = LAME_Quality <= LAMEQuality.Q9;
				if (LAME_UseVBR)
					line.Append(" -V ").Append(numbered ? (int)LAME_Quality : 4);
				else if (LAME_Bitrate > 0)
					line.Append(" -b ").Append(LAME_Bitrate);
				if (numbered)
					line.Append(" -q ").Append((int)LAME_Quality);
				else if (LAME_Quality == LAMEQuality.Quality)
					line.Append(" -h");
				else if (LAME_Quality == LAMEQuality.Speed)
					line.Append(" -f");
				return line.Append(" - ").Append(QuotePath(OutputFile)).ToString();
			}
		}
	}

	/// <summary>Ogg Vorbis through oggenc (vorbis-tools).</summary>
	public class EncoderOGG : BaseEncoder
	{
		public EncoderOGG(int channel)
			: base(channel)
		{
		}

		/// <summary>Nominal bitrate in kbps (-b); 0 or less leaves oggenc's default.</summary>
		public int OGG_Bitrate { get; set; }

		/// <summary>Quality -1..10 (-q), used when OGG_UseQualityMode is set.</summary>
		public float OGG_Quality { get; set; }

		public bool OGG_UseQualityMode { get; set; }

		public override string EncoderCommandLine
		{
			get
			{
				StringBuilder line = new StringBuilder("oggenc --quiet --ignorelength");
				if (OGG_UseQualityMode)
					line.Append(" -q ").Append(OGG_Quality.ToString(CultureInfo.InvariantCulture));
				else if (OGG_Bitrate > 0)
					line.Append(" -b ").Append(OGG_Bitrate);
				return line.Append(" -o ").Append(QuotePath(OutputFile)).Append(" -").ToString();
			}
		}
	}
}
