// Stand-in for the BASS audio library's .NET wrapper (Un4seen.Bass): the enums, info classes and
// callback types that the player uses. Written for this project; see Bass.cs for the behaviour.
using System;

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
        BASS_SAMPLE_8BITS = 1,
        BASS_SAMPLE_MONO = 2,
        BASS_SAMPLE_SOFTWARE = 16,
        BASS_SAMPLE_FLOAT = 256,
        BASS_STREAM_AUTOFREE = 0x40000,
        BASS_STREAM_RESTRATE = 0x80000,
        BASS_STREAM_BLOCK = 0x100000,
        BASS_STREAM_DECODE = 0x200000,
        BASS_STREAM_STATUS = 0x800000
    }

    public enum BASSActive
    {
        BASS_ACTIVE_STOPPED = 0,
        BASS_ACTIVE_PLAYING = 1,
        BASS_ACTIVE_STALLED = 2,
        BASS_ACTIVE_PAUSED = 3
    }

    public enum BASSConfig
    {
        BASS_CONFIG_NET_TIMEOUT = 11,
        BASS_CONFIG_NET_BUFFER = 12,
        BASS_CONFIG_NET_PROXY = 17
    }

    public enum BASSError
    {
        BASS_OK = 0,
        BASS_ERROR_MEM = 1,
        BASS_ERROR_FILEOPEN = 2,
        BASS_ERROR_HANDLE = 5,
        BASS_ERROR_INIT = 8,
        BASS_ERROR_ALREADY = 14,
        BASS_ERROR_ILLTYPE = 19,
        BASS_ERROR_ILLPARAM = 20,
        BASS_ERROR_DEVICE = 23,
        BASS_ERROR_NOPLAY = 24,
        BASS_ERROR_NONET = 32,
        BASS_ERROR_CREATE = 33,
        BASS_ERROR_NOTAVAIL = 37,
        BASS_ERROR_TIMEOUT = 40,
        BASS_ERROR_FILEFORM = 41,
        BASS_ERROR_ENDED = 45,
        BASS_ERROR_UNKNOWN = -1
    }

    public enum BASSData
    {
        BASS_DATA_FFT512 = unchecked((int)0x80000000),
        BASS_DATA_FFT1024 = unchecked((int)0x80000001),
        BASS_DATA_FFT2048 = unchecked((int)0x80000002)
    }

    public enum BASSChannelType
    {
        BASS_CTYPE_UNKNOWN = 0,
        BASS_CTYPE_STREAM_OGG = 0x10002,
        BASS_CTYPE_STREAM_MP3 = 0x10005
    }

    public enum BASSFXType
    {
        BASS_FX_PARAMEQ = 7
    }

    /// <summary>What BASS_ChannelGetInfo reports about a channel.</summary>
    public sealed class BASS_CHANNELINFO
    {
        public int freq;
        public int chans;
        public BASSStream flags;
        public BASSChannelType ctype;
        public string filename;

        public override string ToString()
        {
            return string.Format("{0}, {1}Hz, {2} channel(s), {3}", ctype, freq, chans, filename);
        }
    }

    /// <summary>Parameters of a peaking equalizer band.</summary>
    public sealed class BASS_FXPARAMEQ
    {
        /// <summary>Centre frequency in Hz.</summary>
        public float fCenter = 1000f;

        /// <summary>Bandwidth in semitones.</summary>
        public float fBandwidth = 12f;

        /// <summary>Gain in dB, -15 to 15.</summary>
        public float fGain;

        public BASS_FXPARAMEQ()
        {
        }

        public BASS_FXPARAMEQ(float center, float bandwidth, float gain)
        {
            fCenter = center;
            fBandwidth = bandwidth;
            fGain = gain;
        }
    }

    /// <summary>Receives each block of data that a URL stream downloads (null pointer and 0 at the end).</summary>
    public delegate void DOWNLOADPROC(IntPtr buffer, int length, IntPtr user);
}
