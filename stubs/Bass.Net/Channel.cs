// Stand-in for the BASS audio library: one stream channel. A background thread decodes the source
// at real-time pace, runs the equalizer bands, keeps the latest samples for the FFT, hands each
// block to the encoders and counts the position; the block then goes to the stand-in sound device,
// which only applies volume and panning and drops it.
using System;
using System.Diagnostics;
using System.Threading;
using Un4seen.Bass.AddOn.Enc;

namespace Un4seen.Bass
{
    internal sealed class Channel
    {
        private const int BlockFrames = 1024;
        private const int HistoryFrames = 8192;

        private readonly object gate = new object();
        private readonly object historyLock = new object();
        private readonly Func<AudioDecoder> reopen;
        private readonly int decoderChannels;
        private readonly float[] monoHistory = new float[HistoryFrames];
        private readonly float[] history;
        private readonly float[] device;
        private AudioDecoder decoder;
        private int historyPos;
        private Thread thread;
        private bool playing;
        private bool paused;
        private bool ended;
        private bool freed;
        private bool restartRequested;
        private long positionFrames;
        private long lengthFrames;
        private int playbackRate;
        private int volume = 100;
        private int pan;
        private PeakingEq[] effects = new PeakingEq[0];
        private EncoderJob[] encoders = new EncoderJob[0];

        public Channel(int handle, string name, BASSChannelType type, BASSStream flags, AudioDecoder decoder, NetSource net, Func<AudioDecoder> reopen)
        {
            Handle = handle;
            Name = name;
            CType = type;
            Flags = flags;
            Net = net;
            this.decoder = decoder;
            this.reopen = reopen;
            decoderChannels = decoder.Channels;
            Freq = decoder.SampleRate;
            Chans = (flags & BASSStream.BASS_SAMPLE_MONO) != 0 ? 1 : decoderChannels;
            BytesPerSample = (flags & BASSStream.BASS_SAMPLE_FLOAT) != 0 ? 4 : (flags & BASSStream.BASS_SAMPLE_8BITS) != 0 ? 1 : 2;
            lengthFrames = decoder.TotalFrames;
            playbackRate = Freq;
            history = new float[HistoryFrames * Chans];
            device = new float[BlockFrames * Chans];
        }

        public int Handle { get; private set; }

        public string Name { get; private set; }

        public BASSChannelType CType { get; private set; }

        public BASSStream Flags { get; private set; }

        public NetSource Net { get; private set; }

        public int Freq { get; private set; }

        public int Chans { get; private set; }

        /// <summary>1, 2 or 4: the size of one sample in the channel's format.</summary>
        public int BytesPerSample { get; private set; }

        public long Position
        {
            get { lock (gate) { return positionFrames * Chans * BytesPerSample; } }
        }

        /// <summary>File streams: their length; URL streams: 0 until the data has ended, then the total played.</summary>
        public long Length
        {
            get
            {
                lock (gate)
                {
                    long frames = lengthFrames < 0 ? 0 : lengthFrames;
                    return frames * Chans * BytesPerSample;
                }
            }
        }

        public BASSActive State
        {
            get
            {
                lock (gate)
                {
                    if (playing)
                    {
                        return Net != null && Net.Stalled ? BASSActive.BASS_ACTIVE_STALLED : BASSActive.BASS_ACTIVE_PLAYING;
                    }
                    return paused ? BASSActive.BASS_ACTIVE_PAUSED : BASSActive.BASS_ACTIVE_STOPPED;
                }
            }
        }

        public bool Play(bool restart)
        {
            lock (gate)
            {
                if (freed)
                {
                    return Bass.Fail(BASSError.BASS_ERROR_HANDLE);
                }
                if (restart || ended)
                {
                    if (Net != null)
                    {
                        // A network stream cannot go back: restart has no effect, an ended one stays ended.
                        if (ended)
                        {
                            return Bass.Fail(BASSError.BASS_ERROR_ENDED);
                        }
                    }
                    else
                    {
                        restartRequested = true;
                        ended = false;
                        positionFrames = 0;
                        lengthFrames = decoder != null ? decoder.TotalFrames : lengthFrames;
                    }
                }
                playing = true;
                paused = false;
                if (thread == null)
                {
                    thread = new Thread(Run);
                    thread.IsBackground = true;
                    thread.Name = "BASS channel " + Handle;
                    thread.Start();
                }
                Monitor.PulseAll(gate);
                return Bass.Succeed();
            }
        }

        public bool Pause()
        {
            lock (gate)
            {
                if (!playing)
                {
                    return Bass.Fail(BASSError.BASS_ERROR_NOPLAY);
                }
                playing = false;
                paused = true;
                Monitor.PulseAll(gate);
                return Bass.Succeed();
            }
        }

        public bool Stop()
        {
            lock (gate)
            {
                playing = false;
                paused = false;
                Monitor.PulseAll(gate);
                return Bass.Succeed();
            }
        }

        public void SetAttributes(int freq, int newVolume, int newPan)
        {
            lock (gate)
            {
                if (freq == 0)
                {
                    playbackRate = Freq;
                }
                else if (freq > 0)
                {
                    playbackRate = Math.Max(100, Math.Min(200000, freq));
                }
                if (newVolume >= 0)
                {
                    volume = Math.Min(100, newVolume);
                }
                if (newPan >= -100)
                {
                    pan = Math.Min(100, newPan);
                }
            }
        }

        public void GetAttributes(out int freq, out int currentVolume, out int currentPan)
        {
            lock (gate)
            {
                freq = playbackRate;
                currentVolume = volume;
                currentPan = pan;
            }
        }

        public void AddEffect(PeakingEq effect)
        {
            lock (gate)
            {
                var list = new PeakingEq[effects.Length + 1];
                int i = 0;
                // Higher priority runs first; equal priorities keep the order they were added in.
                while (i < effects.Length && effects[i].Priority >= effect.Priority)
                {
                    list[i] = effects[i];
                    i++;
                }
                list[i] = effect;
                Array.Copy(effects, i, list, i + 1, effects.Length - i);
                effects = list;
            }
        }

        public bool RemoveEffect(PeakingEq effect)
        {
            lock (gate)
            {
                int index = Array.IndexOf(effects, effect);
                if (index < 0)
                {
                    return false;
                }
                var list = new PeakingEq[effects.Length - 1];
                Array.Copy(effects, 0, list, 0, index);
                Array.Copy(effects, index + 1, list, index, effects.Length - index - 1);
                effects = list;
                return true;
            }
        }

        public PeakingEq[] Effects
        {
            get { lock (gate) { return effects; } }
        }

        public void AddEncoder(EncoderJob encoder)
        {
            lock (gate)
            {
                var list = new EncoderJob[encoders.Length + 1];
                Array.Copy(encoders, list, encoders.Length);
                list[encoders.Length] = encoder;
                encoders = list;
            }
        }

        public void RemoveEncoder(EncoderJob encoder)
        {
            lock (gate)
            {
                encoders = Array.FindAll(encoders, e => e != encoder);
            }
        }

        public EncoderJob[] Encoders
        {
            get { lock (gate) { return encoders; } }
        }

        /// <summary>FFT magnitudes of the latest fftSize samples played, mixed to mono.</summary>
        public float[] GetFft(int fftSize)
        {
            var samples = new float[fftSize];
            lock (historyLock)
            {
                for (int i = 0; i < fftSize; i++)
                {
                    samples[i] = monoHistory[(historyPos - fftSize + i + HistoryFrames) % HistoryFrames];
                }
            }
            return Fft.Magnitudes(samples);
        }

        /// <summary>Copies up to count of the latest interleaved float samples; returns how many.</summary>
        public int GetLatestSamples(float[] buffer, int count)
        {
            count = Math.Min(Math.Min(count, buffer.Length), history.Length);
            count -= count % Chans;
            lock (historyLock)
            {
                int startFrame = historyPos - count / Chans + HistoryFrames;
                for (int i = 0; i < count; i++)
                {
                    int frame = (startFrame + i / Chans) % HistoryFrames;
                    buffer[i] = history[frame * Chans + i % Chans];
                }
            }
            return count;
        }

        /// <summary>Stops playback for good, closes the connection and stops the encoders.</summary>
        public void Free()
        {
            lock (gate)
            {
                freed = true;
                playing = false;
                paused = false;
                Monitor.PulseAll(gate);
                if (thread == null && decoder != null)
                {
                    decoder.Dispose();
                    decoder = null;
                }
            }
            if (Net != null)
            {
                Net.Dispose();
            }
            foreach (EncoderJob encoder in Encoders)
            {
                BassEnc.StopJob(encoder);
            }
            foreach (PeakingEq effect in Effects)
            {
                Registry.RemoveEffect(effect.Handle);
            }
        }

        private void Run()
        {
            var block = new float[BlockFrames * Math.Max(decoderChannels, Chans)];
            int frames = 0;
            var clock = new Stopwatch();
            double paced = 0;
            bool resetClock = true;
            try
            {
                while (true)
                {
                    bool reopenNow;
                    lock (gate)
                    {
                        while (!freed && !playing)
                        {
                            Monitor.Wait(gate);
                            resetClock = true;
                        }
                        if (freed)
                        {
                            break;
                        }
                        reopenNow = restartRequested;
                        restartRequested = false;
                    }
                    if (reopenNow)
                    {
                        frames = 0;
                        Reopen();
                        resetClock = true;
                    }
                    if (frames == 0)
                    {
                        frames = ReadBlock(block);
                        if (frames <= 0)
                        {
                            frames = 0;
                            if (OnEnded())
                            {
                                break;
                            }
                            continue;
                        }
                    }
                    int rate;
                    lock (gate)
                    {
                        if (freed)
                        {
                            break;
                        }
                        if (!playing || restartRequested)
                        {
                            // Paused or stopped while decoding: keep the block for when play resumes.
                            continue;
                        }
                        rate = playbackRate;
                    }
                    Process(block, frames);
                    lock (gate)
                    {
                        positionFrames += frames;
                    }
                    if (resetClock)
                    {
                        clock.Restart();
                        paced = 0;
                        resetClock = false;
                    }
                    paced += (double)frames / rate;
                    frames = 0;
                    double ahead = paced - clock.Elapsed.TotalSeconds;
                    if (ahead < -0.25)
                    {
                        // Fell behind (waiting for the network): go on from now instead of catching up.
                        resetClock = true;
                    }
                    else if (ahead > 0)
                    {
                        SleepWhilePlaying(ahead);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("BASS stand-in: channel " + Handle + " failed: " + e.Message);
                lock (gate)
                {
                    ended = true;
                    playing = false;
                    paused = false;
                }
            }
            finally
            {
                lock (gate)
                {
                    if (decoder != null)
                    {
                        decoder.Dispose();
                        decoder = null;
                    }
                    thread = null;
                }
            }
        }

        private void SleepWhilePlaying(double seconds)
        {
            DateTime until = DateTime.UtcNow.AddSeconds(seconds);
            lock (gate)
            {
                while (playing && !freed && !restartRequested)
                {
                    int left = (int)Math.Ceiling((until - DateTime.UtcNow).TotalMilliseconds);
                    if (left <= 0)
                    {
                        return;
                    }
                    Monitor.Wait(gate, left);
                }
            }
        }

        private void Reopen()
        {
            AudioDecoder fresh = null;
            try
            {
                fresh = reopen != null ? reopen() : null;
            }
            catch (Exception)
            {
            }
            lock (gate)
            {
                if (decoder != null)
                {
                    decoder.Dispose();
                }
                decoder = fresh;
                positionFrames = 0;
                if (fresh != null)
                {
                    lengthFrames = fresh.TotalFrames;
                }
            }
        }

        /// <summary>Decodes the next block in the channel's channel count; 0 at the end of the data.</summary>
        private int ReadBlock(float[] block)
        {
            AudioDecoder current;
            lock (gate)
            {
                current = decoder;
            }
            if (current == null)
            {
                return 0;
            }
            int frames;
            try
            {
                frames = current.ReadFrames(block, BlockFrames);
            }
            catch (Exception)
            {
                // Undecodable data: treat it as the end of the stream.
                return 0;
            }
            if (frames > 0 && Chans == 1 && decoderChannels > 1)
            {
                for (int f = 0; f < frames; f++)
                {
                    float sum = 0f;
                    for (int c = 0; c < decoderChannels; c++)
                    {
                        sum += block[f * decoderChannels + c];
                    }
                    block[f] = sum / decoderChannels;
                }
            }
            return frames;
        }

        /// <summary>Marks the end of the data; true when the channel freed itself (AUTOFREE).</summary>
        private bool OnEnded()
        {
            lock (gate)
            {
                if (freed)
                {
                    return true;
                }
                ended = true;
                playing = false;
                paused = false;
                // The length is what was really played, so that position and length meet exactly.
                lengthFrames = positionFrames;
                Monitor.PulseAll(gate);
            }
            if ((Flags & BASSStream.BASS_STREAM_AUTOFREE) != 0)
            {
                Registry.FreeChannel(Handle);
                return true;
            }
            return false;
        }

        private void Process(float[] block, int frames)
        {
            foreach (PeakingEq effect in Effects)
            {
                effect.Process(block, frames, Chans, Freq);
            }
            lock (historyLock)
            {
                for (int f = 0; f < frames; f++)
                {
                    float sum = 0f;
                    for (int c = 0; c < Chans; c++)
                    {
                        float value = block[f * Chans + c];
                        history[historyPos * Chans + c] = value;
                        sum += value;
                    }
                    monoHistory[historyPos] = sum / Chans;
                    historyPos = (historyPos + 1) % HistoryFrames;
                }
            }
            foreach (EncoderJob encoder in Encoders)
            {
                encoder.Feed(block, frames, Chans);
            }
            // The stand-in sound device: volume and panning are applied, then the block is dropped.
            float left;
            float right;
            lock (gate)
            {
                float level = volume / 100f;
                left = level * (pan > 0 ? (100 - pan) / 100f : 1f);
                right = level * (pan < 0 ? (100 + pan) / 100f : 1f);
            }
            for (int i = 0; i < frames * Chans; i++)
            {
                device[i] = block[i] * (Chans == 1 ? (left + right) / 2 : i % Chans == 0 ? left : right);
            }
        }
    }
}
