namespace Webradio2
{
	/// <summary>
	/// What StreamInfo read of a stream: station, artist, title, stream type, bitrate and the URL.
	/// </summary>
	public class StationInfo
	{
		public StationInfo(string station, string artist, string title, string streamtype, int bitrate, string url)
		{
			Station = station;
			Artist = artist;
			Title = title;
			StreamType = streamtype;
			Bitrate = bitrate;
			Url = url;
		}

		public string Station { get; private set; }
		public string Artist { get; private set; }
		public string Title { get; private set; }
		public string StreamType { get; private set; }
		public int Bitrate { get; private set; }
		public string Url { get; private set; }
	}
}
