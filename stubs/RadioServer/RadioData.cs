// Stand-in for the SHOUTcast directory, the radio stations and the update server:
// the genres and stations read from the stand-in's own data file (radio.xml).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Webradio2.Stubs
{
	/// <summary>
	/// The directory comes from the local radio.xml rather than the SHOUTcast service; a station
	/// without entries gets one playlist entry, and one without title elements gets its name as its
	/// only title.
	/// </summary>
	public sealed class RadioStation
	{
		public string Id;
		public string Name;
		public int Bitrate;
		public int Entries;
		public List<string> Titles = new List<string>();
	}

	public sealed class RadioGenre
	{
		public string Name;
		public List<RadioStation> Stations = new List<RadioStation>();
	}

	public sealed class RadioData
	{
		public readonly List<RadioGenre> Genres = new List<RadioGenre>();

		// <radio><genre name=".."><station id=".." name=".." br=".." entries=".."><title>Artist - Title</title>…
		public static RadioData Load(string file)
		{
			RadioData data = new RadioData();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(file);
			foreach (XmlElement g in doc.GetElementsByTagName("genre"))
			{
				RadioGenre genre = new RadioGenre();
				genre.Name = g.GetAttribute("name");
				foreach (XmlElement s in g.GetElementsByTagName("station"))
				{
					RadioStation station = new RadioStation();
					station.Id = s.GetAttribute("id");
					station.Name = s.GetAttribute("name");
					station.Bitrate = int.Parse(s.GetAttribute("br"), CultureInfo.InvariantCulture);
					station.Entries = s.HasAttribute("entries") ? int.Parse(s.GetAttribute("entries"), CultureInfo.InvariantCulture) : 1;
					foreach (XmlElement t in s.GetElementsByTagName("title"))
						station.Titles.Add(t.InnerText);
					if (station.Titles.Count == 0)
						station.Titles.Add(station.Name);
					genre.Stations.Add(station);
				}
				data.Genres.Add(genre);
			}
			return data;
		}

		public RadioGenre FindGenre(string name)
		{
			foreach (RadioGenre genre in Genres)
			{
				if (string.Equals(genre.Name, name, StringComparison.OrdinalIgnoreCase))
					return genre;
			}
			return null;
		}

		public RadioStation FindStation(string id)
		{
			foreach (RadioGenre genre in Genres)
			{
				foreach (RadioStation station in genre.Stations)
				{
					if (station.Id == id)
						return station;
				}
			}
			return null;
		}
	}
}
