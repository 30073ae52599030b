// Stand-in for the BASS audio library: its signal processing. A peaking equalizer band (a biquad
// designed with the usual audio-EQ cookbook formulas) for BASS_FX_PARAMEQ, and the FFT behind
// BASS_ChannelGetData.
using System;

namespace Un4seen.Bass
{
    /// <summary>One BASS_FX_PARAMEQ effect on a channel.</summary>
    internal sealed class PeakingEq
    {
        private readonly object sync = new object();
        private float center = 1000f;
        private float bandwidth = 12f;
        private float gain;
        private bool dirty = true;
        private int designedRate;
        private double b0, b1, b2, a1, a2;
        private double[] z1 = new double[0];
        private double[] z2 = new double[0];

        public PeakingEq(int handle, Channel owner, int priority)
        {
            Handle = handle;
            Owner = owner;
            Priority = priority;
        }

        public int Handle { get; private set; }

        public Channel Owner { get; private set; }

        public int Priority { get; private set; }

        public void SetParameters(float newCenter, float newBandwidth, float newGain)
        {
            lock (sync)
            {
                center = newCenter;
                bandwidth = newBandwidth;
                gain = Math.Max(-15f, Math.Min(15f, newGain));
                dirty = true;
            }
        }

        public void GetParameters(BASS_FXPARAMEQ par)
        {
            lock (sync)
            {
                par.fCenter = center;
                par.fBandwidth = bandwidth;
                par.fGain = gain;
            }
        }

        /// <summary>Filters interleaved samples in place.</summary>
        public void Process(float[] samples, int frames, int channels, int rate)
        {
            lock (sync)
            {
                if (z1.Length != channels)
                {
                    z1 = new double[channels];
                    z2 = new double[channels];
                }
                if (dirty || designedRate != rate)
                {
                    Design(rate);
                }
                if (gain == 0f)
                {
                    // A flat band: pass through, and forget the old state so switching it on is clean.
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
                    // Flush denormals so a silent input does not slow the filter down.
                    z1[c] = Math.Abs(s1) < 1e-25 ? 0 : s1;
                    z2[c] = Math.Abs(s2) < 1e-25 ? 0 : s2;
                }
            }
        }

        private void Design(int rate)
        {
            double f0 = Math.Max(10.0, Math.Min(center, rate * 0.45));
            double octaves = Math.Max(1.0 / 12.0, Math.Min(bandwidth, 36f) / 12.0);
            double w0 = 2 * Math.PI * f0 / rate;
            double a = Math.Pow(10, gain / 40.0);
            double sin = Math.Sin(w0);
            double cos = Math.Cos(w0);
            double alpha = sin * Math.Sinh(Math.Log(2) / 2 * octaves * w0 / sin);
            double a0 = 1 + alpha / a;
            b0 = (1 + alpha * a) / a0;
            b1 = -2 * cos / a0;
            b2 = (1 - alpha * a) / a0;
            a1 = -2 * cos / a0;
            a2 = (1 - alpha / a) / a0;
            designedRate = rate;
            dirty = false;
        }
    }

    internal static class Fft
    {
        /// <summary>
        /// Magnitudes of the first n/2 bins of n real samples (Hann window), scaled so that a
        /// full-scale sine gives about 1 at its bin.
        /// </summary>
        public static float[] Magnitudes(float[] samples)
        {
            int n = samples.Length;
            var re = new double[n];
            var im = new double[n];
            for (int i = 0; i < n; i++)
            {
                double window = 0.5 - 0.5 * Math.Cos(2 * Math.PI * i / n);
                re[i] = samples[i] * window;
            }
            Transform(re, im);
            var result = new float[n / 2];
            for (int k = 0; k < n / 2; k++)
            {
                result[k] = (float)(Math.Sqrt(re[k] * re[k] + im[k] * im[k]) * 4.0 / n);
            }
            return result;
        }

        /// <summary>In-place radix-2 FFT; the length must be a power of two.</summary>
        private static void Transform(double[] re, double[] im)
        {
            int n = re.Length;
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1)
                {
                    j ^= bit;
                }
                j |= bit;
                if (i < j)
                {
                    double t = re[i];
                    re[i] = re[j];
                    re[j] = t;
                    t = im[i];
                    im[i] = im[j];
                    im[j] = t;
                }
            }
            for (int size = 2; size <= n; size <<= 1)
            {
                double angle = -2 * Math.PI / size;
                double stepRe = Math.Cos(angle);
                double stepIm = Math.Sin(angle);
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
        }
    }
}
