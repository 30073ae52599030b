// Stand-in for the BASS audio library: one stream channel. Its thread decodes the source at
// real-time pace, runs the equalizer bands, keeps the latest samples for the FFT and hands each
// block to the encoders; the stand-in sound device then drops the block.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Un4seen.Bass.AddOn.Enc;

namespace Un4seen.Bass
{
	internal sealed class Channel
	{
		private const int BlockFrames = 1024;
		// The FFT size of BASS_DATA_FFT1024.
		private const int FftFrames = 1024;

		private readonly object gate = new object();
		private readonly float[] history = new float[FftFrames];
		private readonly Decoder decoder;
		private int historyPos;
		private Thread thread;
		private bool playing;
		private bool ended;
		private bool freed;
		private long positionFrames;
		private long lengthFrames;

		public Channel(Decoder decoder, NetStream net, BASSStream flags)
		{
			this.decoder = decoder;
			Net = net;
			Freq = decoder.SampleRate;
			Chans = decoder.Channels;
			CType = decoder.IsOgg ? BASSChannelType.BASS_CTYPE_STREAM_OGG : BASSChannelType.BASS_CTYPE_STREAM_MP3;
			BytesPerSample = (flags & BASSStream.BASS_SAMPLE_FLOAT) != 0 ? 4 : 2;
			Volume = 100;
			Effects = new List<PeakingEq>();
			Encoders = new List<EncoderJob>();
			lengthFrames = Math.Max(0, decoder.TotalFrames);
		}

		/// <summary>The connection of a URL stream, null for a file.</summary>
		public NetStream Net { get; private set; }

		public int Freq { get; private set; }

		public int Chans { get; private set; }

		public BASSChannelType CType { get; private set; }

		public int BytesPerSample { get; private set; }

		public int Volume { get; set; }

		public List<PeakingEq> Effects { get; private set; }

		public List<EncoderJob> Encoders { get; private set; }

		public long Position
		{
			get
			{
				lock (gate)
					return positionFrames * Chans * BytesPerSample;
			}
		}

		/// <summary>Files: their length. URL streams: 0 until the data ends. At the end: what was played.</summary>
		public long Length
		{
			get
			{
				lock (gate)
					return lengthFrames * Chans * BytesPerSample;
			}
		}

		public bool Playing
		{
			get
			{
				lock (gate)
					return playing;
			}
		}

		public bool Play()
		{
			lock (gate)
			{
				if (freed || ended)
					return false;
				playing = true;
				if (thread == null)
				{
					thread = new Thread(Run);
					thread.IsBackground = true;
					thread.Name = "BASS channel";
					thread.Start();
				}
				Monitor.PulseAll(gate);
				return true;
			}
		}

		/// <summary>Pause (false unless playing) or stop; Play goes on from here.</summary>
		public bool Halt(bool pause)
		{
			lock (gate)
			{
				if (pause && !playing)
					return false;
				playing = false;
				Monitor.PulseAll(gate);
				return true;
			}
		}

		/// <summary>Ends playback for good, closes the connection and stops the Encoders.</summary>
		public void Free()
		{
			lock (gate)
			{
				freed = true;
				playing = false;
				Monitor.PulseAll(gate);
				if (thread == null)
					decoder.Dispose();
			}
			if (Net != null)
				Net.Dispose();
			lock (Encoders)
			{
				foreach (EncoderJob encoder in Encoders)
					encoder.Stop();
				Encoders.Clear();
			}
		}

		/// <summary>FFT magnitudes of the latest samples played, mixed to mono.</summary>
		public float[] GetFft()
		{
			float[] samples = new float[FftFrames];
			lock (history)
			{
				for (int i = 0; i < FftFrames; i++)
					samples[i] = history[(historyPos + i) % FftFrames];
			}
			return Fft.Magnitudes(samples);
		}

		private void Run()
		{
			float[] block = new float[BlockFrames * Chans];
			Stopwatch clock = new Stopwatch();
			double paced = 0;
			try
			{
				while (true)
				{
					lock (gate)
					{
						if (!playing)
						{
							while (!playing && !freed)
								Monitor.Wait(gate);
							clock.Reset();
						}
						if (freed)
							return;
					}
					int frames = decoder.ReadFrames(block, BlockFrames);
					if (frames <= 0)
						return;
					Process(block, frames);
					lock (gate)
						positionFrames += frames;
					if (!clock.IsRunning)
					{
						clock.Start();
						paced = 0;
					}
					paced += (double)frames / Freq;
					double ahead = paced - clock.Elapsed.TotalSeconds;
					if (ahead < -0.25)
					{
						// Fell behind (waiting for the network): go on from now instead of catching up.
						clock.Reset();
					}
					else if (ahead > 0)
					{
						// Pause, Stop and Free wake the thread early.
						lock (gate)
							Monitor.Wait(gate, TimeSpan.FromSeconds(ahead));
					}
				}
			}
			catch (Exception)
			{
				// Undecodable data: the end of the stream.
			}
			finally
			{
				decoder.Dispose();
				lock (gate)
				{
					ended = true;
					playing = false;
					// The length is what was really played, so that position and length meet exactly.
					lengthFrames = positionFrames;
				}
			}
		}

		private void Process(float[] block, int frames)
		{
			lock (Effects)
			{
				foreach (PeakingEq effect in Effects)
					effect.Process(block, frames, Chans);
			}
			lock (history)
			{
				for (int f = 0; f < frames; f++)
				{
					float sum = 0f;
					for (int c = 0; c < Chans; c++)
						sum += block[f * Chans + c];
					history[historyPos] = sum / Chans;
					historyPos = (historyPos + 1) % FftFrames;
				}
			}
			lock (Encoders)
			{
				foreach (EncoderJob encoder in Encoders)
					encoder.Feed(block, frames * Chans);
			}
		}
	}

	/// <summary>One BASS_FX_PARAMEQ band: a biquad designed with the audio-EQ cookbook formulas.</summary>
	internal sealed class PeakingEq
	{
		private readonly object sync = new object();
		private readonly double[] z1;
		private readonly double[] z2;
		private double b0;
		private double b1;
		private double b2;
		private double a1;
		private double a2;
		private bool flat = true;

		public PeakingEq(Channel owner)
		{
			Owner = owner;
			z1 = new double[owner.Chans];
			z2 = new double[owner.Chans];
		}

		public Channel Owner { get; private set; }

		/// <summary>The gain is clamped to -15..15 dB, the centre kept below 45% of the sample rate.</summary>
		public void SetParameters(float center, float bandwidth, float gain)
		{
			int rate = Owner.Freq;
			gain = Math.Max(-15f, Math.Min(15f, gain));
			double w0 = 2 * Math.PI * Math.Max(10.0, Math.Min(center, rate * 0.45)) / rate;
			double octaves = Math.Max(1f, Math.Min(bandwidth, 36f)) / 12.0;
			double a = Math.Pow(10, gain / 40.0);
			double alpha = Math.Sin(w0) * Math.Sinh(Math.Log(2) / 2 * octaves * w0 / Math.Sin(w0));
			double a0 = 1 + alpha / a;
			lock (sync)
			{
				b0 = (1 + alpha * a) / a0;
				b1 = -2 * Math.Cos(w0) / a0;
				b2 = (1 - alpha * a) / a0;
				a1 = b1;
				a2 = (1 - alpha / a) / a0;
				flat = gain == 0f;
			}
		}

		/// <summary>Filters interleaved samples in place.</summary>
		public void Process(float[] samples, int frames, int channels)
		{
			lock (sync)
			{
				if (flat)
				{
					// Pass through, and forget the old state so switching the band on is clean.
					Array.Clear(z1, 0, channels);
					Array.Clear(z2, 0, channels);
					return;
				}
				for (int c = 0; c < channels; c++)
				{
					double s1 = z1[c];
					double s2 = z2[c];
					for (int i = c; i < frames * channels; i += channels)
					{
						// Transposed direct form II.
						double x = samples[i];
						double y = b0 * x + s1;
						s1 = b1 * x - a1 * y + s2;
						s2 = b2 * x - a2 * y;
						samples[i] = (float)y;
					}
					// Flush denormals so that silence does not slow the filter down.
					z1[c] = Math.Abs(s1) < 1e-25 ? 0 : s1;
					z2[c] = Math.Abs(s2) < 1e-25 ? 0 : s2;
				}
			}
		}
	}

	internal static class Fft
	{
		/// <summary>
		/// Magnitudes of the first n/2 bins of n real samples (Hann window, n a power of two),
		/// scaled so that a full-scale sine gives about 1 at its bin.
		/// </summary>
		public static float[] Magnitudes(float[] samples)
		{
			int n = samples.Length;
			double[] re = new double[n];
			double[] im = new double[n];
			for (int i = 0; i < n; i++)
				re[i] = samples[i] * (0.5 - 0.5 * Math.Cos(2 * Math.PI * i / n));

			// In-place radix-2 FFT: bit-reversal permutation, then the butterflies.
			int j = 0;
			for (int i = 1; i < n; i++)
			{
				int bit = n >> 1;
				while ((j & bit) != 0)
				{
					j ^= bit;
					bit >>= 1;
				}
				j |= bit;
				if (i < j)
				{
					double t = re[i];
					re[i] = re[j];
					re[j] = t;
				}
			}
			for (int size = 2; size <= n; size <<= 1)
			{
				double stepRe = Math.Cos(-2 * Math.PI / size);
				double stepIm = Math.Sin(-2 * Math.PI / size);
				for (int start = 0; start < n; start += size)
				{
					double wRe = 1;
					double wIm = 0;
					for (int k = 0; k < size / 2; k++)
					{
						int a = start + k;
						int b = a + size / 2;
						double tRe = re[b] * wRe - im[b] * wIm;
						double tIm = re[b] * wIm + im[b] * wRe;
						re[b] = re[a] - tRe;
						im[b] = im[a] - tIm;
						re[a] += tRe;
						im[a] += tIm;
						double next = wRe * stepRe - wIm * stepIm;
						wIm = wRe * stepIm + wIm * stepRe;
						wRe = next;
					}
				}
			}

			float[] result = new float[n / 2];
			for (int k = 0; k < n / 2; k++)
				result[k] = (float)(Math.Sqrt(re[k] * re[k] + im[k] * im[k]) * 4.0 / n);
			return result;
		}
	}
}
