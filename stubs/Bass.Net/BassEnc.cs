// Stand-in for the BASS encoder add-on (Un4seen.Bass.AddOn.Enc): runs a command line through
// /bin/sh, writes a WAV header and then the channel's samples to its standard input, so that an
// encoder such as lame or oggenc writes a file.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Un4seen.Bass.AddOn.Enc
{
    [Flags]
    public enum BASSEncode
    {
        BASS_ENCODE_DEFAULT = 0,
        BASS_ENCODE_NOHEAD = 1,
        BASS_ENCODE_FP_8BIT = 2,
        BASS_ENCODE_FP_16BIT = 4,
        BASS_ENCODE_FP_24BIT = 6,
        BASS_ENCODE_FP_32BIT = 8
    }

    /// <summary>Receives the encoder's standard output, block by block.</summary>
    public delegate void ENCODEPROC(int handle, int channel, IntPtr buffer, int length, IntPtr user);

    public static class BassEnc
    {
        private const int StopTimeoutMs = 5000;

        /// <summary>
        /// Starts "/bin/sh -c cmdline" and feeds it the channel's samples (after the equalizer) as a
        /// WAV stream, in the format the BASS_ENCODE_FP_* flag names, else the channel's own. Returns
        /// the encoder handle, 0 when the channel is unknown or the command cannot run.
        /// </summary>
        public static int BASS_Encode_Start(int handle, string cmdline, BASSEncode flags, ENCODEPROC proc, IntPtr user)
        {
            Channel channel = Bass.Lookup(handle);
            if (channel == null)
            {
                return 0;
            }
            if (string.IsNullOrEmpty(cmdline))
            {
                Bass.SetError(BASSError.BASS_ERROR_ILLPARAM);
                return 0;
            }
            int bits;
            switch ((int)flags & 0xE)
            {
                case (int)BASSEncode.BASS_ENCODE_FP_8BIT:
                    bits = 8;
                    break;
                case (int)BASSEncode.BASS_ENCODE_FP_16BIT:
                    bits = 16;
                    break;
                case (int)BASSEncode.BASS_ENCODE_FP_24BIT:
                    bits = 24;
                    break;
                case (int)BASSEncode.BASS_ENCODE_FP_32BIT:
                    bits = 32;
                    break;
                default:
                    bits = channel.BytesPerSample * 8;
                    break;
            }
            var job = new EncoderJob(Registry.NextHandle(), channel, bits, proc, user);
            BASSError error = job.Start(cmdline, (flags & BASSEncode.BASS_ENCODE_NOHEAD) == 0);
            if (error != BASSError.BASS_OK)
            {
                Bass.SetError(error);
                return 0;
            }
            lock (Registry.Sync)
            {
                Registry.Encoders[job.Handle] = job;
            }
            channel.AddEncoder(job);
            if (Registry.GetChannel(handle) == null)
            {
                // The channel was freed meanwhile.
                StopJob(job);
                Bass.SetError(BASSError.BASS_ERROR_HANDLE);
                return 0;
            }
            Bass.SetError(BASSError.BASS_OK);
            return job.Handle;
        }

        /// <summary>
        /// Stops an encoder, or all encoders of a channel when given a channel handle: closes the
        /// encoder's input and waits (up to 5 s each) for it to finish its file.
        /// </summary>
        public static bool BASS_Encode_Stop(int handle)
        {
            EncoderJob job = null;
            Channel channel = null;
            lock (Registry.Sync)
            {
                if (!Registry.Encoders.TryGetValue(handle, out job))
                {
                    Registry.Channels.TryGetValue(handle, out channel);
                }
            }
            if (job != null)
            {
                StopJob(job);
                Bass.SetError(BASSError.BASS_OK);
                return true;
            }
            if (channel != null)
            {
                EncoderJob[] jobs = channel.Encoders;
                foreach (EncoderJob each in jobs)
                {
                    StopJob(each);
                }
                Bass.SetError(jobs.Length > 0 ? BASSError.BASS_OK : BASSError.BASS_ERROR_NOTAVAIL);
                return jobs.Length > 0;
            }
            Bass.SetError(BASSError.BASS_ERROR_HANDLE);
            return false;
        }

        /// <summary>PLAYING while the encoder runs (or any encoder of a channel handle), else STOPPED.</summary>
        public static BASSActive BASS_Encode_IsActive(int handle)
        {
            EncoderJob job;
            Channel channel = null;
            lock (Registry.Sync)
            {
                if (!Registry.Encoders.TryGetValue(handle, out job))
                {
                    Registry.Channels.TryGetValue(handle, out channel);
                }
            }
            bool active = false;
            if (job != null)
            {
                active = job.IsActive;
            }
            else if (channel != null)
            {
                active = Array.Exists(channel.Encoders, e => e.IsActive);
            }
            else
            {
                Bass.SetError(BASSError.BASS_ERROR_HANDLE);
                return BASSActive.BASS_ACTIVE_STOPPED;
            }
            Bass.SetError(BASSError.BASS_OK);
            return active ? BASSActive.BASS_ACTIVE_PLAYING : BASSActive.BASS_ACTIVE_STOPPED;
        }

        internal static void StopJob(EncoderJob job)
        {
            lock (Registry.Sync)
            {
                Registry.Encoders.Remove(job.Handle);
            }
            job.Channel.RemoveEncoder(job);
            job.Stop(StopTimeoutMs);
        }
    }

    /// <summary>One running encoder process.</summary>
    internal sealed class EncoderJob
    {
        private const string CommandVariable = "BASS_ENCODE_CMDLINE";

        private readonly int bits;
        private readonly ENCODEPROC proc;
        private readonly IntPtr user;
        private readonly object sync = new object();
        private readonly BlockingCollection<byte[]> queue = new BlockingCollection<byte[]>(500);
        private Process process;
        private Thread writer;
        private Thread outputReader;
        private Thread errorReader;
        private volatile bool failed;
        private bool stopped;

        public EncoderJob(int handle, Channel channel, int bits, ENCODEPROC proc, IntPtr user)
        {
            Handle = handle;
            Channel = channel;
            this.bits = bits;
            this.proc = proc;
            this.user = user;
        }

        public int Handle { get; private set; }

        public Channel Channel { get; private set; }

        public bool IsActive
        {
            get
            {
                lock (sync)
                {
                    if (stopped || failed || process == null)
                    {
                        return false;
                    }
                }
                try
                {
                    return !process.HasExited;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public BASSError Start(string cmdline, bool header)
        {
            var info = new ProcessStartInfo("/bin/sh", "-c \"eval \\\"$" + CommandVariable + "\\\"\"");
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.EnvironmentVariables[CommandVariable] = cmdline;
            try
            {
                process = Process.Start(info);
            }
            catch (Exception)
            {
                return BASSError.BASS_ERROR_CREATE;
            }
            if (process == null)
            {
                return BASSError.BASS_ERROR_CREATE;
            }
            errorReader = StartThread(DrainError, "BASS encoder stderr");
            outputReader = StartThread(DrainOutput, "BASS encoder stdout");
            // The shell answers 126/127 at once when the program is missing or cannot be run.
            if (process.WaitForExit(100) && (process.ExitCode == 126 || process.ExitCode == 127))
            {
                return BASSError.BASS_ERROR_FILEOPEN;
            }
            if (header)
            {
                queue.Add(WavHeader(Channel.Freq, Channel.Chans, bits));
            }
            writer = StartThread(WriteInput, "BASS encoder stdin");
            return BASSError.BASS_OK;
        }

        private static Thread StartThread(ThreadStart body, string name)
        {
            var thread = new Thread(body);
            thread.IsBackground = true;
            thread.Name = name;
            thread.Start();
            return thread;
        }

        /// <summary>A RIFF/WAVE header whose sizes are the largest values: the length is unknown.</summary>
        private static byte[] WavHeader(int rate, int channels, int bits)
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            int blockAlign = channels * bits / 8;
            w.Write(Encoding.ASCII.GetBytes("RIFF"));
            w.Write(uint.MaxValue);
            w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16);
            w.Write((short)(bits == 32 ? 3 : 1));
            w.Write((short)channels);
            w.Write(rate);
            w.Write(rate * blockAlign);
            w.Write((short)blockAlign);
            w.Write((short)bits);
            w.Write(Encoding.ASCII.GetBytes("data"));
            w.Write(uint.MaxValue - 36);
            w.Flush();
            return stream.ToArray();
        }

        /// <summary>Converts one block of float samples and queues it for the encoder.</summary>
        public void Feed(float[] samples, int frames, int channels)
        {
            if (failed)
            {
                return;
            }
            int count = frames * channels;
            byte[] data = new byte[count * bits / 8];
            switch (bits)
            {
                case 8:
                    for (int i = 0; i < count; i++)
                    {
                        data[i] = (byte)Math.Round(Clamp(samples[i]) * 127.5 + 127.5);
                    }
                    break;
                case 16:
                    for (int i = 0; i < count; i++)
                    {
                        short value = (short)Math.Round(Clamp(samples[i]) * 32767.0);
                        data[2 * i] = (byte)value;
                        data[2 * i + 1] = (byte)(value >> 8);
                    }
                    break;
                case 24:
                    for (int i = 0; i < count; i++)
                    {
                        int value = (int)Math.Round(Clamp(samples[i]) * 8388607.0);
                        data[3 * i] = (byte)value;
                        data[3 * i + 1] = (byte)(value >> 8);
                        data[3 * i + 2] = (byte)(value >> 16);
                    }
                    break;
                default:
                    Buffer.BlockCopy(samples, 0, data, 0, count * sizeof(float));
                    break;
            }
            try
            {
                // A full queue means the encoder cannot keep up: wait a little, then drop the block.
                queue.TryAdd(data, 500);
            }
            catch (InvalidOperationException)
            {
                // Stopped meanwhile.
            }
        }

        private static double Clamp(float value)
        {
            return value > 1f ? 1.0 : value < -1f ? -1.0 : value;
        }

        private void WriteInput()
        {
            Stream input = null;
            try
            {
                input = process.StandardInput.BaseStream;
                foreach (byte[] block in queue.GetConsumingEnumerable())
                {
                    if (failed)
                    {
                        continue;
                    }
                    try
                    {
                        input.Write(block, 0, block.Length);
                        input.Flush();
                    }
                    catch (Exception)
                    {
                        // The encoder quit (broken pipe): drop what is left.
                        failed = true;
                    }
                }
            }
            catch (Exception)
            {
                failed = true;
            }
            finally
            {
                try
                {
                    if (input != null)
                    {
                        input.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void DrainOutput()
        {
            var buffer = new byte[16384];
            IntPtr native = IntPtr.Zero;
            try
            {
                Stream output = process.StandardOutput.BaseStream;
                int read;
                while ((read = output.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (proc == null)
                    {
                        continue;
                    }
                    if (native == IntPtr.Zero)
                    {
                        native = Marshal.AllocHGlobal(buffer.Length);
                    }
                    Marshal.Copy(buffer, 0, native, read);
                    try
                    {
                        proc(Handle, Channel.Handle, native, read, user);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (native != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(native);
                }
            }
        }

        private void DrainError()
        {
            try
            {
                Stream error = process.StandardError.BaseStream;
                var buffer = new byte[4096];
                while (error.Read(buffer, 0, buffer.Length) > 0)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Closes the encoder's input after the queued data and waits for it to finish.</summary>
        public void Stop(int timeoutMs)
        {
            lock (sync)
            {
                if (stopped)
                {
                    return;
                }
                stopped = true;
            }
            queue.CompleteAdding();
            var clock = Stopwatch.StartNew();
            if (writer != null)
            {
                writer.Join(timeoutMs);
            }
            else
            {
                try
                {
                    process.StandardInput.Close();
                }
                catch (Exception)
                {
                }
            }
            int left = Math.Max(0, timeoutMs - (int)clock.ElapsedMilliseconds);
            try
            {
                if (process.WaitForExit(left))
                {
                    // Let the readers take the last output, then release the process.
                    outputReader.Join(1000);
                    errorReader.Join(1000);
                    process.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
