/*
 * Downloads genre and station lists as XML over HTTP and turns them into strings and SCStation
 * values. GetGenres either returns the preset array or downloads and parses the genre list.
 * GetStations downloads the list for one genre. Both parse helpers return null instead of an empty
 * array, and a failed download also gives null, so callers must check for null.
 */
namespace Webradio2 {
	using System;
	using System.IO;
	using System.Xml;
	using System.Net;
	using System.Windows.Forms;
	
	/// <summary>
	/// Immutable holder of three strings; StationBitrate and Bitrate return the same field.
	/// </summary>
	public struct SCStation {
		private readonly string name;
		private readonly string id;
		private readonly string bitrate;
		
		public SCStation(string stationName, string stationID, string stationBitrate) {
			name = stationName;
			id = stationID;
			bitrate = stationBitrate;
		}
		
		public string StationName {
			get { return name; }
		}
		
		public string StationId {
			get { return id; }
		}
		
		public string StationBitrate {
			get { return bitrate; }
		}
		public string Bitrate {
			get { return bitrate; }
		}
	}
	
	internal class SCReaper {
		
		static readonly string genreList = "http://www.shoutcast.com/sbin/newxml.phtml";
		static readonly string stationList = "http://www.shoutcast.com/sbin/newxml.phtml?genre=";

		/// <summary>
		/// GetGenres(true) returns this same array instance, so a caller that changes it changes
		/// what later calls see.
		/// </summary>
		public static string[] presetGenres = { "50s", "60s", "70s", "80s", "90s", "Classical", "Comedy", "C64", "Funk", "Rock" };
		
		public static string[] GetGenres(bool usePresetGenres) {
			if(usePresetGenres)
				return presetGenres;
			else {
				// Any network or XML error shows a message box and returns null.
				try {
					using(WebClient wc = new WebClient())
					using(Stream stream = wc.OpenRead(genreList)) {
						XmlDocument document = new XmlDocument();
						document.XmlResolver = null;
						document.Load(stream);
						return ParseGenres(document);
					}
				} catch {
					MessageBox.Show("Could not retrive genre-list", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
			}
		}
		
		static string[] ParseGenres(XmlDocument doc) {
		    XmlNodeList genreNodes = doc.GetElementsByTagName("genre");
		    string[] genres = new string[genreNodes.Count];
		    for(int g = 0; g < genreNodes.Count; g++) {
		    	// Every genre element needs a name attribute, or this throws; inside GetGenres
		    	// that is caught and reported as a failed retrieval.
		    	genres[g] = genreNodes[g].Attributes.GetNamedItem("name").Value;
		    }
		    if(genres.Length > 0)
		    	return genres;
		    else
		    	return null;
		}
		
		public static SCStation[] GetStations(string genre) {
			try {
				using(WebClient wc = new WebClient())
				// The genre is escaped for the query string, so '&', '#' or '+' in it stay part of it.
				using(Stream stream = wc.OpenRead(stationList+Uri.EscapeDataString(genre))) {
					XmlDocument document = new XmlDocument();
					document.XmlResolver = null;
					document.Load(stream);
					return ParseStations(document);
				}
			} catch {
				// Unlike GetGenres, this fails silently; callers get null here and also for a list
				// with no stations.
				return null;
			}
		}
		
		static SCStation[] ParseStations(XmlDocument doc) {
			XmlNodeList stationNodes = doc.GetElementsByTagName("station");
			SCStation[] stations = new SCStation[stationNodes.Count];
		    for(int s = 0; s < stationNodes.Count; s++) {
		    	// The attributes name, id and br fill name, id and bitrate, in that order.
		    	stations[s] = new SCStation(
		    						stationNodes[s].Attributes.GetNamedItem("name").Value,
		    						stationNodes[s].Attributes.GetNamedItem("id").Value,
		    						stationNodes[s].Attributes.GetNamedItem("br").Value);
		    }
		    if(stations.Length > 0)
		    	return stations;
		    else
		    	return null;
		}
	}
}
