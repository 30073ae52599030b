namespace Webradio2 {
	using System;
	using System.IO;
	using System.Xml;
	using System.Windows.Forms;
	
	internal class RadioStationsIO {
		static readonly string stationConfigPath = Application.StartupPath + "\\config\\stations.xml";
		static Station[] stations = new Station[6];
		
		/// <summary>
		/// Returns six slots in document order, with unfilled slots null, or an empty array when
		/// the file is missing. Position is read but does not choose the slot; station elements
		/// past the sixth are ignored.
		/// </summary>
		public static Station[] ReadStations() {
			if(File.Exists(stationConfigPath)) {
				stations = new Station[6];
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(stationConfigPath);
				XmlNodeList stationNodes = doc.GetElementsByTagName("station");
				int i = 0;
				Station station;
				int pos;
				foreach(XmlNode stationNode in stationNodes) {
					if(i == stations.Length)
						break;
					station = new Station();
					foreach(XmlNode stationProp in stationNode.ChildNodes) {
						switch(stationProp.Name.ToLower()) {
							// TryParse leaves pos at 0 when the text is not a number.
							case "position": int.TryParse(stationProp.InnerText, out pos);
								station.Position = pos;
								break;
							case "name":
								station.Name = stationProp.InnerText;
								break;
							case "url":
								station.Url = stationProp.InnerText;
								break;
						}
					}
					stations[i] = station;
					i++;
				}
				return stations;
			}
			else
				return new Station[0];
		}
	}
}
