// Stand-in for the BASS tags add-on of the .NET wrapper (Un4seen.Bass.AddOn.Tags): title, artist
// and station name of a URL stream from its ICY metadata and headers, and channel type names.
using System;

namespace Un4seen.Bass.AddOn.Tags
{
    public sealed class TAG_INFO
    {
        public string title = string.Empty;
        public string artist = string.Empty;
        public string album = string.Empty;
        public string filename;

        public TAG_INFO()
        {
        }

        public TAG_INFO(string filename)
        {
            this.filename = filename;
        }

        public override string ToString()
        {
            return artist.Length > 0 ? artist + " - " + title : title;
        }
    }

    public static class BassTags
    {
        /// <summary>
        /// Title and artist from the latest StreamTitle ("Artist - Title", split at the first " - ";
        /// without it all is the title), album from the icy-name header. Absent values become empty
        /// strings. True when anything was found.
        /// </summary>
        public static bool BASS_TAG_GetFromURL(int stream, TAG_INFO tags)
        {
            if (tags == null)
            {
                return false;
            }
            tags.title = string.Empty;
            tags.artist = string.Empty;
            tags.album = string.Empty;

            string streamTitle = ParseStreamTitle(Bass.BASS_ChannelGetTagsMETA(stream));
            if (!string.IsNullOrEmpty(streamTitle))
            {
                int dash = streamTitle.IndexOf(" - ", StringComparison.Ordinal);
                if (dash >= 0)
                {
                    tags.artist = streamTitle.Substring(0, dash).Trim();
                    tags.title = streamTitle.Substring(dash + 3).Trim();
                }
                else
                {
                    tags.title = streamTitle.Trim();
                }
            }

            string[] icy = Bass.BASS_ChannelGetTagsICY(stream);
            if (icy != null)
            {
                foreach (string tag in icy)
                {
                    if (tag.StartsWith("icy-name:", StringComparison.OrdinalIgnoreCase))
                    {
                        tags.album = tag.Substring("icy-name:".Length).Trim();
                        break;
                    }
                }
            }
            return tags.title.Length > 0 || tags.artist.Length > 0 || tags.album.Length > 0;
        }

        /// <summary>The value of StreamTitle='…'; in ICY metadata text, null when there is none.</summary>
        private static string ParseStreamTitle(string meta)
        {
            if (meta == null)
            {
                return null;
            }
            const string key = "StreamTitle='";
            int start = meta.IndexOf(key, StringComparison.OrdinalIgnoreCase);
            if (start < 0)
            {
                return null;
            }
            start += key.Length;
            // The value ends at "';" (it may itself hold apostrophes), else at the last quote.
            int end = meta.IndexOf("';", start, StringComparison.Ordinal);
            if (end < 0)
            {
                end = meta.LastIndexOf('\'');
                if (end < start)
                {
                    end = meta.Length;
                }
            }
            return meta.Substring(start, end - start);
        }
    }

    public static class ChannelInfo
    {
        public static string GetCtypeName(BASSChannelType ctype)
        {
            switch (ctype)
            {
                case BASSChannelType.BASS_CTYPE_STREAM_MP3:
                    return "MP3";
                case BASSChannelType.BASS_CTYPE_STREAM_OGG:
                    return "OGG";
                default:
                    return "Unknown";
            }
        }
    }
}
