// Stand-in for the BASS audio library and its .NET wrapper: the static Bass class that the player
// calls. Streams come from files or HTTP (see Channel, NetSource, Decoders); there is no sound
// output, the "device" takes the samples at real-time pace and drops them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Un4seen.Bass.AddOn.Enc;

namespace Un4seen.Bass
{
    /// <summary>Library-wide state: settings and the tables of channel, effect and encoder handles.</summary>
    internal static class Registry
    {
        public static readonly object Sync = new object();
        public static readonly Dictionary<int, Channel> Channels = new Dictionary<int, Channel>();
        public static readonly Dictionary<int, PeakingEq> Effects = new Dictionary<int, PeakingEq>();
        public static readonly Dictionary<int, EncoderJob> Encoders = new Dictionary<int, EncoderJob>();
        public static bool Initialized;
        public static int OutputFreq = 44100;
        public static int NetTimeout = 5000;
        public static int NetBuffer = 5000;

        /// <summary>null: the system proxy; "": none; else "[user:pass@]host:port".</summary>
        public static string Proxy;

        private static int lastHandle;

        /// <summary>One numbering for channels, effects and encoders, so a handle says what it is.</summary>
        public static int NextHandle()
        {
            lock (Sync)
            {
                lastHandle++;
                return lastHandle;
            }
        }

        public static Channel GetChannel(int handle)
        {
            lock (Sync)
            {
                Channel channel;
                return Channels.TryGetValue(handle, out channel) ? channel : null;
            }
        }

        public static bool FreeChannel(int handle)
        {
            Channel channel;
            lock (Sync)
            {
                if (!Channels.TryGetValue(handle, out channel))
                {
                    return false;
                }
                Channels.Remove(handle);
            }
            channel.Free();
            return true;
        }

        public static void RemoveEffect(int handle)
        {
            lock (Sync)
            {
                Effects.Remove(handle);
            }
        }
    }

    public sealed class Bass
    {
        [ThreadStatic]
        private static BASSError lastError;

        private Bass()
        {
        }

        internal static bool Fail(BASSError error)
        {
            lastError = error;
            return false;
        }

        internal static bool Succeed()
        {
            lastError = BASSError.BASS_OK;
            return true;
        }

        internal static void SetError(BASSError error)
        {
            lastError = error;
        }

        /// <summary>The channel of a handle, or null with BASS_ERROR_HANDLE.</summary>
        internal static Channel Lookup(int handle)
        {
            Channel channel = Registry.GetChannel(handle);
            if (channel == null)
            {
                lastError = BASSError.BASS_ERROR_HANDLE;
            }
            return channel;
        }

        public static BASSError BASS_ErrorGetCode()
        {
            return lastError;
        }

        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
        {
            lock (Registry.Sync)
            {
                if (Registry.Initialized)
                {
                    return Fail(BASSError.BASS_ERROR_ALREADY);
                }
                if (device < -1 || device > 1)
                {
                    // -1 the default device, 0 no sound, 1 the one (stand-in) device.
                    return Fail(BASSError.BASS_ERROR_DEVICE);
                }
                Registry.OutputFreq = freq > 0 ? freq : 44100;
                Registry.Initialized = true;
                return Succeed();
            }
        }

        public static bool BASS_Free()
        {
            List<int> handles;
            lock (Registry.Sync)
            {
                if (!Registry.Initialized)
                {
                    return Fail(BASSError.BASS_ERROR_INIT);
                }
                Registry.Initialized = false;
                handles = new List<int>(Registry.Channels.Keys);
            }
            foreach (int handle in handles)
            {
                Registry.FreeChannel(handle);
            }
            return Succeed();
        }

        public static bool BASS_SetConfig(BASSConfig option, int newValue)
        {
            lock (Registry.Sync)
            {
                switch (option)
                {
                    case BASSConfig.BASS_CONFIG_NET_TIMEOUT:
                        Registry.NetTimeout = Math.Max(1, newValue);
                        return Succeed();
                    case BASSConfig.BASS_CONFIG_NET_BUFFER:
                        Registry.NetBuffer = Math.Max(1000, newValue);
                        return Succeed();
                    default:
                        return Fail(BASSError.BASS_ERROR_ILLPARAM);
                }
            }
        }

        public static int BASS_GetConfig(BASSConfig option)
        {
            lock (Registry.Sync)
            {
                switch (option)
                {
                    case BASSConfig.BASS_CONFIG_NET_TIMEOUT:
                        Succeed();
                        return Registry.NetTimeout;
                    case BASSConfig.BASS_CONFIG_NET_BUFFER:
                        Succeed();
                        return Registry.NetBuffer;
                    default:
                        Fail(BASSError.BASS_ERROR_ILLPARAM);
                        return -1;
                }
            }
        }

        /// <summary>
        /// BASS_CONFIG_NET_PROXY: an ANSI "host:port" or "user:pass@host:port" (copied at once);
        /// IntPtr.Zero uses the system proxy (under Mono the http_proxy variable); "" connects directly.
        /// </summary>
        public static bool BASS_SetConfigPtr(BASSConfig option, IntPtr newValue)
        {
            if (option != BASSConfig.BASS_CONFIG_NET_PROXY)
            {
                return Fail(BASSError.BASS_ERROR_ILLPARAM);
            }
            string proxy = newValue == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(newValue);
            lock (Registry.Sync)
            {
                Registry.Proxy = proxy;
            }
            return Succeed();
        }

        public static int BASS_StreamCreateURL(string url, int offset, BASSStream flags, DOWNLOADPROC proc, IntPtr user)
        {
            int timeout;
            int buffer;
            string proxy;
            lock (Registry.Sync)
            {
                if (!Registry.Initialized)
                {
                    Fail(BASSError.BASS_ERROR_INIT);
                    return 0;
                }
                timeout = Registry.NetTimeout;
                buffer = Registry.NetBuffer;
                proxy = Registry.Proxy;
            }
            if (string.IsNullOrEmpty(url))
            {
                Fail(BASSError.BASS_ERROR_FILEOPEN);
                return 0;
            }
            string trimmed = url.Trim();
            bool isHttp = trimmed.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                || trimmed.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
            if (!isHttp)
            {
                // A local file given as a URL.
                string path = trimmed.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(trimmed).LocalPath : trimmed;
                return BASS_StreamCreateFile(path, offset, 0, flags);
            }

            BASSError error;
            NetSource net = NetSource.Open(trimmed, offset, timeout, buffer, proxy, proc, user, out error);
            if (net == null)
            {
                Fail(error);
                return 0;
            }
            try
            {
                string contentType = net.ContentType.ToLowerInvariant();
                bool ogg = contentType.Contains("ogg") || contentType.Contains("vorbis");
                if (!ogg)
                {
                    var magic = new byte[4];
                    ogg = net.Peek(magic, 4, timeout) == 4 && Encoding.ASCII.GetString(magic) == "OggS";
                }
                AudioDecoder decoder = ogg
                    ? (AudioDecoder)new OggDecoder(net.OpenAudio(), true)
                    : new Mp3Decoder(net.OpenAudio(), true);
                BASSChannelType type = ogg ? BASSChannelType.BASS_CTYPE_STREAM_OGG : BASSChannelType.BASS_CTYPE_STREAM_MP3;
                net.StartRebuffering();
                return Register(url, type, flags, decoder, net, null);
            }
            catch (Exception)
            {
                bool timedOut = net.FailedEmpty;
                net.Dispose();
                Fail(timedOut ? BASSError.BASS_ERROR_TIMEOUT : BASSError.BASS_ERROR_FILEFORM);
                return 0;
            }
        }

        public static int BASS_StreamCreateFile(string file, long offset, long length, BASSStream flags)
        {
            lock (Registry.Sync)
            {
                if (!Registry.Initialized)
                {
                    Fail(BASSError.BASS_ERROR_INIT);
                    return 0;
                }
            }
            if (string.IsNullOrEmpty(file))
            {
                Fail(BASSError.BASS_ERROR_FILEOPEN);
                return 0;
            }
            bool ogg;
            try
            {
                using (Stream probe = OpenWindow(file, offset, length))
                {
                    var magic = new byte[4];
                    int read = probe.Read(magic, 0, 4);
                    ogg = (read == 4 && Encoding.ASCII.GetString(magic) == "OggS")
                        || (read < 4 && file.EndsWith(".ogg", StringComparison.OrdinalIgnoreCase));
                }
            }
            catch (Exception)
            {
                Fail(BASSError.BASS_ERROR_FILEOPEN);
                return 0;
            }
            Func<AudioDecoder> open = () => OpenFileDecoder(file, offset, length, ogg);
            AudioDecoder decoder;
            try
            {
                decoder = open();
            }
            catch (Exception)
            {
                Fail(BASSError.BASS_ERROR_FILEFORM);
                return 0;
            }
            BASSChannelType type = ogg ? BASSChannelType.BASS_CTYPE_STREAM_OGG : BASSChannelType.BASS_CTYPE_STREAM_MP3;
            return Register(file, type, flags, decoder, null, open);
        }

        private static Stream OpenWindow(string file, long offset, long length)
        {
            if (!File.Exists(file) && file.IndexOf('\\') >= 0 && File.Exists(file.Replace('\\', '/')))
            {
                // A Windows-style path without MONO_IOMAP.
                file = file.Replace('\\', '/');
            }
            var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            return offset > 0 || length > 0 ? (Stream)new WindowStream(stream, offset, length) : stream;
        }

        private static AudioDecoder OpenFileDecoder(string file, long offset, long length, bool ogg)
        {
            Stream stream = OpenWindow(file, offset, length);
            try
            {
                return ogg ? (AudioDecoder)new OggDecoder(stream, false) : new Mp3Decoder(stream, false);
            }
            catch (Exception)
            {
                stream.Dispose();
                throw;
            }
        }

        private static int Register(string name, BASSChannelType type, BASSStream flags, AudioDecoder decoder, NetSource net, Func<AudioDecoder> reopen)
        {
            int handle = Registry.NextHandle();
            var channel = new Channel(handle, name, type, flags, decoder, net, reopen);
            lock (Registry.Sync)
            {
                if (!Registry.Initialized)
                {
                    // BASS_Free ran while the stream was being opened.
                    channel.Free();
                    Fail(BASSError.BASS_ERROR_INIT);
                    return 0;
                }
                Registry.Channels[handle] = channel;
            }
            Succeed();
            return handle;
        }

        public static bool BASS_StreamFree(int handle)
        {
            return Registry.FreeChannel(handle) ? Succeed() : Fail(BASSError.BASS_ERROR_HANDLE);
        }

        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            Channel channel = Lookup(handle);
            return channel != null && channel.Play(restart);
        }

        public static bool BASS_ChannelPause(int handle)
        {
            Channel channel = Lookup(handle);
            return channel != null && channel.Pause();
        }

        public static bool BASS_ChannelStop(int handle)
        {
            Channel channel = Lookup(handle);
            return channel != null && channel.Stop();
        }

        public static BASSActive BASS_ChannelIsActive(int handle)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return BASSActive.BASS_ACTIVE_STOPPED;
            }
            Succeed();
            return channel.State;
        }

        /// <summary>freq -1, volume -1 and panning -101 leave a value as it is; freq 0 is the original rate.</summary>
        public static bool BASS_ChannelSetAttributes(int handle, int freq, int volume, int panning)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return false;
            }
            channel.SetAttributes(freq, volume, panning);
            return Succeed();
        }

        public static bool BASS_ChannelGetAttributes(int handle, ref int freq, ref int volume, ref int panning)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return false;
            }
            channel.GetAttributes(out freq, out volume, out panning);
            return Succeed();
        }

        public static long BASS_ChannelGetPosition(int handle)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return -1;
            }
            Succeed();
            return channel.Position;
        }

        public static long BASS_ChannelGetLength(int handle)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return -1;
            }
            Succeed();
            return channel.Length;
        }

        public static double BASS_ChannelBytes2Seconds(int handle, long pos)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return -1;
            }
            if (pos < 0)
            {
                Fail(BASSError.BASS_ERROR_ILLPARAM);
                return -1;
            }
            Succeed();
            return (double)pos / ((long)channel.Freq * channel.Chans * channel.BytesPerSample);
        }

        public static bool BASS_ChannelGetInfo(int handle, BASS_CHANNELINFO info)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return false;
            }
            if (info == null)
            {
                return Fail(BASSError.BASS_ERROR_ILLPARAM);
            }
            info.freq = channel.Freq;
            info.chans = channel.Chans;
            info.flags = channel.Flags;
            info.ctype = channel.CType;
            info.filename = channel.Name;
            return Succeed();
        }

        /// <summary>
        /// With a BASSData FFT value: FFT magnitudes (512 → 256 values, 1024 → 512, 2048 → 1024);
        /// with a byte count: the latest float samples. Returns the bytes written, -1 on error.
        /// </summary>
        public static int BASS_ChannelGetData(int handle, float[] buffer, int length)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return -1;
            }
            if (buffer == null)
            {
                Fail(BASSError.BASS_ERROR_ILLPARAM);
                return -1;
            }
            if ((length & unchecked((int)0x80000000)) != 0)
            {
                int kind = length & 0x7;
                if (kind > 4)
                {
                    Fail(BASSError.BASS_ERROR_ILLPARAM);
                    return -1;
                }
                float[] magnitudes = channel.GetFft(512 << kind);
                int count = Math.Min(buffer.Length, magnitudes.Length);
                Array.Copy(magnitudes, buffer, count);
                Succeed();
                return count * sizeof(float);
            }
            if (length < 0)
            {
                Fail(BASSError.BASS_ERROR_ILLPARAM);
                return -1;
            }
            int samples = channel.GetLatestSamples(buffer, length / sizeof(float));
            Succeed();
            return samples * sizeof(float);
        }

        /// <summary>The icy-* response headers as "name:value", null when there are none.</summary>
        public static string[] BASS_ChannelGetTagsICY(int handle)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return null;
            }
            string[] tags = channel.Net != null ? channel.Net.IcyTags : null;
            if (tags == null)
            {
                Fail(BASSError.BASS_ERROR_NOTAVAIL);
                return null;
            }
            Succeed();
            return (string[])tags.Clone();
        }

        /// <summary>The status line and all response headers ("Name: value"), null for file streams.</summary>
        public static string[] BASS_ChannelGetTagsHTTP(int handle)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return null;
            }
            if (channel.Net == null)
            {
                Fail(BASSError.BASS_ERROR_NOTAVAIL);
                return null;
            }
            Succeed();
            return (string[])channel.Net.HttpTags.Clone();
        }

        /// <summary>No WMA support in the stand-in: always null.</summary>
        public static string[] BASS_ChannelGetTagsWMA(int handle)
        {
            if (Lookup(handle) != null)
            {
                Fail(BASSError.BASS_ERROR_NOTAVAIL);
            }
            return null;
        }

        /// <summary>The latest ICY metadata text, e.g. "StreamTitle='Artist - Title';", null when none.</summary>
        public static string BASS_ChannelGetTagsMETA(int handle)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return null;
            }
            string meta = channel.Net != null ? channel.Net.Metadata : null;
            if (meta == null)
            {
                Fail(BASSError.BASS_ERROR_NOTAVAIL);
                return null;
            }
            Succeed();
            return meta;
        }

        public static int BASS_ChannelSetFX(int handle, BASSFXType type, int priority)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return 0;
            }
            if (type != BASSFXType.BASS_FX_PARAMEQ)
            {
                Fail(BASSError.BASS_ERROR_ILLTYPE);
                return 0;
            }
            var effect = new PeakingEq(Registry.NextHandle(), channel, priority);
            lock (Registry.Sync)
            {
                Registry.Effects[effect.Handle] = effect;
            }
            channel.AddEffect(effect);
            Succeed();
            return effect.Handle;
        }

        public static bool BASS_ChannelRemoveFX(int handle, int fx)
        {
            Channel channel = Lookup(handle);
            if (channel == null)
            {
                return false;
            }
            PeakingEq effect;
            lock (Registry.Sync)
            {
                if (!Registry.Effects.TryGetValue(fx, out effect) || effect.Owner != channel)
                {
                    return Fail(BASSError.BASS_ERROR_HANDLE);
                }
                Registry.Effects.Remove(fx);
            }
            channel.RemoveEffect(effect);
            return Succeed();
        }

        /// <summary>
        /// par is a BASS_FXPARAMEQ. The gain is clamped to -15..15 dB, the centre is kept below 45% of
        /// the sample rate when filtering; a centre or bandwidth that is not positive is refused.
        /// </summary>
        public static bool BASS_FXSetParameters(int fx, object par)
        {
            PeakingEq effect = LookupEffect(fx);
            if (effect == null)
            {
                return false;
            }
            var eq = par as BASS_FXPARAMEQ;
            if (eq == null || !(eq.fCenter > 0) || !(eq.fBandwidth > 0) || float.IsNaN(eq.fGain) || float.IsInfinity(eq.fCenter) || float.IsInfinity(eq.fBandwidth))
            {
                return Fail(BASSError.BASS_ERROR_ILLPARAM);
            }
            effect.SetParameters(eq.fCenter, eq.fBandwidth, eq.fGain);
            return Succeed();
        }

        public static bool BASS_FXGetParameters(int fx, object par)
        {
            PeakingEq effect = LookupEffect(fx);
            if (effect == null)
            {
                return false;
            }
            var eq = par as BASS_FXPARAMEQ;
            if (eq == null)
            {
                return Fail(BASSError.BASS_ERROR_ILLPARAM);
            }
            effect.GetParameters(eq);
            return Succeed();
        }

        private static PeakingEq LookupEffect(int fx)
        {
            lock (Registry.Sync)
            {
                PeakingEq effect;
                if (Registry.Effects.TryGetValue(fx, out effect))
                {
                    return effect;
                }
            }
            Fail(BASSError.BASS_ERROR_HANDLE);
            return null;
        }
    }
}
