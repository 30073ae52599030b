// Stand-in for the encoder classes of the BASS .NET wrapper (Un4seen.Bass.Misc): they build the
// command lines of Debian's lame and oggenc and run them through the encoder add-on stand-in.
using System;
using System.Globalization;
using System.Text;
using Un4seen.Bass.AddOn.Enc;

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

        public int ChannelHandle { get; set; }

        public string OutputFile { get; set; }

        public int EncoderHandle { get; private set; }

        public bool IsActive
        {
            get { return EncoderHandle != 0 && BassEnc.BASS_Encode_IsActive(EncoderHandle) == BASSActive.BASS_ACTIVE_PLAYING; }
        }

        public abstract string EncoderCommandLine { get; }

        /// <summary>
        /// Starts encoding ChannelHandle into OutputFile with 16-bit samples. The paused argument is
        /// accepted and ignored (the encoder starts at once). False when already active, when
        /// OutputFile is empty or when the encoder cannot be started.
        /// </summary>
        public virtual bool Start(ENCODEPROC proc, IntPtr user, bool paused)
        {
            if (IsActive || string.IsNullOrEmpty(OutputFile))
            {
                return false;
            }
            EncoderHandle = BassEnc.BASS_Encode_Start(ChannelHandle, EncoderCommandLine, BASSEncode.BASS_ENCODE_FP_16BIT, proc, user);
            return EncoderHandle != 0;
        }

        /// <summary>Closes the encoder's input and waits (a few seconds at most) for it to finish the file.</summary>
        public virtual bool Stop()
        {
            if (EncoderHandle == 0)
            {
                return false;
            }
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
            var quoted = new StringBuilder("\"");
            foreach (char c in (path ?? string.Empty).Replace('\\', '/'))
            {
                if (c == '"' || c == '$' || c == '`')
                {
                    quoted.Append('\\');
                }
                quoted.Append(c);
            }
            return quoted.Append('"').ToString();
        }
    }

    /// <summary>MP3 through Debian's lame.</summary>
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
            LAME_Bitrate = 128;
            LAME_Mode = LAMEMode.Default;
            LAME_Quality = LAMEQuality.None;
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
                var line = new StringBuilder("lame --quiet");
                switch (LAME_Mode)
                {
                    case LAMEMode.Stereo:
                        line.Append(" -m s");
                        break;
                    case LAMEMode.JointStereo:
                        line.Append(" -m j");
                        break;
                    case LAMEMode.ForcedJointStereo:
                        line.Append(" -m f");
                        break;
                    case LAMEMode.DualMono:
                        line.Append(" -m d");
                        break;
                    case LAMEMode.Mono:
                        line.Append(" -m m");
                        break;
                }
                bool numbered = LAME_Quality >= LAMEQuality.Q0 && LAME_Quality <= LAMEQuality.Q9;
                if (LAME_UseVBR)
                {
                    line.Append(" -V ").Append(numbered ? (int)LAME_Quality : 4);
                }
                else if (LAME_Bitrate > 0)
                {
                    line.Append(" -b ").Append(LAME_Bitrate);
                }
                if (numbered)
                {
                    line.Append(" -q ").Append((int)LAME_Quality);
                }
                else if (LAME_Quality == LAMEQuality.Quality)
                {
                    line.Append(" -h");
                }
                else if (LAME_Quality == LAMEQuality.Speed)
                {
                    line.Append(" -f");
                }
                line.Append(" - ").Append(QuotePath(OutputFile));
                return line.ToString();
            }
        }
    }

    /// <summary>Ogg Vorbis through Debian's oggenc (vorbis-tools).</summary>
    public class EncoderOGG : BaseEncoder
    {
        public EncoderOGG(int channel)
            : base(channel)
        {
            OGG_Bitrate = 128;
            OGG_Quality = 4f;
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
                var line = new StringBuilder("oggenc --quiet --ignorelength");
                if (OGG_UseQualityMode)
                {
                    line.Append(" -q ").Append(OGG_Quality.ToString(CultureInfo.InvariantCulture));
                }
                else if (OGG_Bitrate > 0)
                {
                    line.Append(" -b ").Append(OGG_Bitrate);
                }
                line.Append(" -o ").Append(QuotePath(OutputFile)).Append(" -");
                return line.ToString();
            }
        }
    }
}
