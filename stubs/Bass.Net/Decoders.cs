// Stand-in for the BASS audio library: the decoders behind its streams. MP3 is decoded by the
// NLayer package, Ogg Vorbis by NVorbis; both give interleaved float samples.
using System;
using System.IO;
using NLayer;
using NVorbis;

namespace Un4seen.Bass
{
    /// <summary>
    /// A decoder that always hands out frames with the channel count it had when it was opened,
    /// even if the source changes it later (a radio switching programmes).
    /// </summary>
    internal abstract class AudioDecoder : IDisposable
    {
        private float[] scratch = new float[0];

        public int SampleRate { get; protected set; }

        public int Channels { get; protected set; }

        /// <summary>Total frames when the source is a file, -1 when unknown.</summary>
        public long TotalFrames { get; protected set; }

        /// <summary>
        /// Decodes up to maxFrames frames into Scratch(); returns the frames read (0 at the end) and
        /// the channel count they have now.
        /// </summary>
        protected abstract int ReadRaw(int maxFrames, out int channels);

        public abstract void Dispose();

        protected float[] Scratch(int size)
        {
            if (scratch.Length < size)
            {
                scratch = new float[size];
            }
            return scratch;
        }

        /// <summary>Reads up to maxFrames frames of Channels samples each; returns the frames read, 0 at the end.</summary>
        public int ReadFrames(float[] buffer, int maxFrames)
        {
            int source;
            int frames = ReadRaw(maxFrames, out source);
            if (frames <= 0 || source <= 0)
            {
                return 0;
            }
            float[] data = scratch;
            if (source == Channels)
            {
                Array.Copy(data, 0, buffer, 0, frames * source);
                return frames;
            }
            for (int f = 0; f < frames; f++)
            {
                for (int c = 0; c < Channels; c++)
                {
                    // A mono output averages the source; extra outputs repeat the last source channel.
                    float value;
                    if (Channels == 1)
                    {
                        value = 0f;
                        for (int s = 0; s < source; s++)
                        {
                            value += data[f * source + s];
                        }
                        value /= source;
                    }
                    else
                    {
                        value = data[f * source + Math.Min(c, source - 1)];
                    }
                    buffer[f * Channels + c] = value;
                }
            }
            return frames;
        }
    }

    internal sealed class Mp3Decoder : AudioDecoder
    {
        private readonly Stream source;
        private readonly bool continuous;
        private MpegFile file;

        /// <param name="continuous">
        /// True for network streams: when NLayer stops (it honours the frame count of an Info/Xing
        /// header, and a radio may send such a header again) while data keeps coming, decoding
        /// starts anew on the rest of the stream.
        /// </param>
        public Mp3Decoder(Stream source, bool continuous)
        {
            this.source = source;
            this.continuous = continuous;
            if (!continuous && source.CanSeek)
            {
                if (!MpegProbe.LooksLikeMpeg(source))
                {
                    throw new InvalidDataException("no MPEG audio frames");
                }
                source.Position = 0;
            }
            file = new MpegFile(source);
            SampleRate = file.SampleRate;
            Channels = file.Channels;
            TotalFrames = continuous ? -1 : file.Length / sizeof(float) / Math.Max(1, Channels);
            if (SampleRate <= 0 || Channels <= 0 || (!continuous && TotalFrames <= 0))
            {
                throw new InvalidDataException("no MPEG audio frames");
            }
        }

        protected override int ReadRaw(int maxFrames, out int channels)
        {
            channels = file.Channels;
            int read = file.ReadSamples(Scratch(maxFrames * channels), 0, maxFrames * channels);
            if (read > 0 || !continuous)
            {
                return read / channels;
            }
            QueueStream queue = source as QueueStream;
            for (int attempt = 0; attempt < 3; attempt++)
            {
                if (queue != null && queue.AtEnd)
                {
                    return 0;
                }
                try
                {
                    file = new MpegFile(source);
                }
                catch (Exception)
                {
                    return 0;
                }
                channels = file.Channels;
                if (channels <= 0)
                {
                    return 0;
                }
                read = file.ReadSamples(Scratch(maxFrames * channels), 0, maxFrames * channels);
                if (read > 0)
                {
                    return read / channels;
                }
            }
            return 0;
        }

        public override void Dispose()
        {
            try
            {
                file.Dispose();
                source.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }

    internal sealed class OggDecoder : AudioDecoder
    {
        private readonly VorbisReader reader;

        public OggDecoder(Stream source, bool continuous)
        {
            reader = new VorbisReader(source, true);
            SampleRate = reader.SampleRate;
            Channels = reader.Channels;
            TotalFrames = continuous ? -1 : reader.TotalSamples;
            if (SampleRate <= 0 || Channels <= 0 || (!continuous && TotalFrames <= 0))
            {
                throw new InvalidDataException("no Vorbis stream");
            }
        }

        protected override int ReadRaw(int maxFrames, out int channels)
        {
            channels = reader.Channels;
            int read = reader.ReadSamples(Scratch(maxFrames * channels), 0, maxFrames * channels);
            if (read > 0)
            {
                return read / channels;
            }
            // A chained Ogg file or an Icecast radio starts a new logical stream for the next song.
            if (reader.FindNextStream())
            {
                reader.SwitchStreams(reader.Streams.Count - 1);
                channels = reader.Channels;
                read = reader.ReadSamples(Scratch(maxFrames * channels), 0, maxFrames * channels);
                return read / channels;
            }
            return 0;
        }

        public override void Dispose()
        {
            try
            {
                reader.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Checks that a file holds MPEG audio: after an ID3v2 tag, within the first 64 KiB, a frame
    /// header followed by two more at the offsets its frame lengths give. NLayer alone finds frame
    /// syncs in any data, a WAV file for instance.
    /// </summary>
    internal static class MpegProbe
    {
        private static readonly int[][] Bitrates =
        {
            new[] { 0, 32, 64, 96, 128, 160, 192, 224, 256, 288, 320, 352, 384, 416, 448 },
            new[] { 0, 32, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 384 },
            new[] { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 },
            new[] { 0, 32, 48, 56, 64, 80, 96, 112, 128, 144, 160, 176, 192, 224, 256 },
            new[] { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 }
        };

        private static readonly int[] Rates = { 44100, 48000, 32000 };

        public static bool LooksLikeMpeg(Stream stream)
        {
            var head = new byte[10];
            long start = 0;
            if (ReadAt(stream, 0, head, 10) == 10 && head[0] == 'I' && head[1] == 'D' && head[2] == '3')
            {
                start = 10 + ((head[6] & 0x7F) << 21 | (head[7] & 0x7F) << 14 | (head[8] & 0x7F) << 7 | (head[9] & 0x7F));
                if ((head[5] & 0x10) != 0)
                {
                    start += 10;
                }
            }
            var data = new byte[65536 + 3 * 4608];
            int length = ReadAt(stream, start, data, data.Length);
            for (int i = 0; i + 4 <= Math.Min(length, 65536); i++)
            {
                int rate;
                int first = FrameLength(data, i, length, out rate);
                if (first <= 0)
                {
                    continue;
                }
                int nextRate;
                int second = FrameLength(data, i + first, length, out nextRate);
                if (second <= 0 || nextRate != rate)
                {
                    continue;
                }
                int third = FrameLength(data, i + first + second, length, out nextRate);
                if (third > 0 && nextRate == rate)
                {
                    return true;
                }
            }
            return false;
        }

        private static int ReadAt(Stream stream, long offset, byte[] buffer, int count)
        {
            stream.Position = offset;
            int done = 0;
            int read;
            while (done < count && (read = stream.Read(buffer, done, count - done)) > 0)
            {
                done += read;
            }
            return done;
        }

        /// <summary>The length of the frame whose header is at i, 0 when there is none.</summary>
        private static int FrameLength(byte[] data, int i, int length, out int rate)
        {
            rate = 0;
            if (i < 0 || i + 4 > length || data[i] != 0xFF || (data[i + 1] & 0xE0) != 0xE0)
            {
                return 0;
            }
            int version = (data[i + 1] >> 3) & 3;
            int layer = (data[i + 1] >> 1) & 3;
            int bitrateIndex = data[i + 2] >> 4;
            int rateIndex = (data[i + 2] >> 2) & 3;
            int padding = (data[i + 2] >> 1) & 1;
            if (version == 1 || layer == 0 || bitrateIndex == 0 || bitrateIndex == 15 || rateIndex == 3)
            {
                return 0;
            }
            bool mpeg1 = version == 3;
            int table = mpeg1 ? 3 - layer : layer == 3 ? 3 : 4;
            int bitrate = Bitrates[table][bitrateIndex] * 1000;
            rate = Rates[rateIndex] / (mpeg1 ? 1 : version == 2 ? 2 : 4);
            if (layer == 3)
            {
                return (12 * bitrate / rate + padding) * 4;
            }
            return (layer == 1 && !mpeg1 ? 72 : 144) * bitrate / rate + padding;
        }
    }

    /// <summary>A read-only window [offset, offset + length) of a seekable stream.</summary>
    internal sealed class WindowStream : Stream
    {
        private readonly Stream inner;
        private readonly long start;
        private readonly long length;
        private long position;

        public WindowStream(Stream inner, long start, long length)
        {
            this.inner = inner;
            this.start = Math.Min(Math.Max(0, start), inner.Length);
            long rest = inner.Length - this.start;
            this.length = length > 0 ? Math.Min(length, rest) : rest;
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            get { return length; }
        }

        public override long Position
        {
            get { return position; }
            set { position = Math.Min(Math.Max(0, value), length); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            long left = length - position;
            if (left <= 0)
            {
                return 0;
            }
            inner.Position = start + position;
            int read = inner.Read(buffer, offset, (int)Math.Min(count, left));
            position += read;
            return read;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            long basis = origin == SeekOrigin.Begin ? 0 : origin == SeekOrigin.Current ? position : length;
            Position = basis + offset;
            return position;
        }

        public override void Flush()
        {
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
