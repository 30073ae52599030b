/*
 * Builds a StationInfo for a playing BASS stream from the channel type, a bitrate found in the
 * stream's tags, and the title, artist and album read through BassTags. The static fields are
 * overwritten on each GetStationInfo call and then passed into the returned object; empty values
 * are replaced with "No station info" or "n/a".
 */
using System;

using Un4seen.Bass.AddOn.Tags;

namespace Webradio2
{
    class StreamInfo
    {
        static string station = string.Empty;
        static string artist = string.Empty;
        static string title = string.Empty;
        static string streamtype = string.Empty;
        static int bitrate = 0;

        public static StationInfo GetStationInfo(string url, int stream)
        {
            Un4seen.Bass.BASS_CHANNELINFO ci = new Un4seen.Bass.BASS_CHANNELINFO();
            Un4seen.Bass.Bass.BASS_ChannelGetInfo(stream, ci);

            // The channel's ctype is turned into a readable type name by the Tags add-on.
            streamtype = Un4seen.Bass.AddOn.Tags.ChannelInfo.GetCtypeName(ci.ctype);
            bitrate = GetBitrate(stream);

            TAG_INFO tag_info = new TAG_INFO(url);
            // Clearing station matters because it is only set when the album tag is non-empty;
            // otherwise the previous call's value would carry over.
            station = string.Empty;
            artist = string.Empty;
            title = string.Empty;
            BassTags.BASS_TAG_GetFromURL(stream, tag_info);

            title= tag_info.title;
            artist = tag_info.artist;
            // The album tag is used as the station name.
            if(!tag_info.album.Equals(string.Empty)) station = tag_info.album;

            if(station.Equals(string.Empty)) station="No station info";
            if(artist.Equals(string.Empty)) artist="n/a";
            if(title.Equals(string.Empty)) title="n/a";

            return new StationInfo(station,artist,title,streamtype,bitrate,url);
        }

        private static string[] GetTags(int stream)
        {
            // Tag sources are tried in order ICY, WMA, HTTP; the first that returns non-null is
            // used, even if it holds no bitrate line.
            string[] meta=Un4seen.Bass.Bass.BASS_ChannelGetTagsICY(stream);
            if(meta==null)
                meta = Un4seen.Bass.Bass.BASS_ChannelGetTagsWMA(stream);
            if(meta==null)
                meta = Un4seen.Bass.Bass.BASS_ChannelGetTagsHTTP(stream);
            return meta;
        }

        private static int GetBitrate(int stream)
        {
            try
            {
                string[] meta = GetTags(stream);
                if (meta != null)
                {
                    // Matching ignores case and the first matching line wins; e.g. "icy-br: 128"
                    // gives 128 after Trim, while a non-numeric value throws and the catch returns
                    // 0.
                    foreach (string data in meta)
                    {
                        if(data.ToLower().StartsWith("icy-br:"))
                        {
                            return int.Parse( data.Split(':')[1].Trim() );
                        }
                        else if (data.ToLower().StartsWith("bitrate"))
                        {
                            // Other bitrate tags are in bits per second, e.g. "bitrate:128000" gives
                            // 128; a value without a colon throws and yields 0.
                            return int.Parse( data.Split(':')[1].Trim() )/1000;
                        }
                    }
                }
            }
            catch{}
            return 0;
        }

        private static string GetStation(int stream)
        {
            try
            {
                string[] meta = GetTags(stream);
                if (meta != null)
                {
                    foreach (string data in meta)
                    {
                        if (data.ToLower().StartsWith("icy-br:"))
                        {
                            return data.Split(':')[1].Trim();
                        }
                        else if (data.ToLower().StartsWith("bitrate"))
                        {
                            return data.Split(':')[1].Trim();
                        }
                    }
                }
            }
            catch { }
            return "No station info";
        }
    }
}
