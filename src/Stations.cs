using System;
using System.Windows.Forms;
using System.Xml;
using Webradio2.Fonts;

namespace Webradio2
{
	/// <summary>
	/// Edits the six preset slots. stations.xml is always written with all six slots, positions
	/// 1 to 6 in document order, because MainForm.SetPresetButtons reads every slot.
	/// </summary>
	public partial class Stations : Form
	{
		private readonly string stationConfigPath = Application.StartupPath + "\\config\\stations.xml";
		private readonly RadioFont radioFont = new RadioFont();
		private readonly TextBox[] txtNames;
		private readonly TextBox[] txtUrls;

		public Stations()
		{
			InitializeComponent();
			txtNames = new TextBox[] { txtName1, txtName2, txtName3, txtName4, txtName5, txtName6 };
			txtUrls = new TextBox[] { txtUrl1, txtUrl2, txtUrl3, txtUrl4, txtUrl5, txtUrl6 };
		}

		/// <summary>
		/// Writes one slot (1 to 6) straight to the file and keeps the other five as they are.
		/// </summary>
		public void SetStation(int position, Station station)
		{
			Station[] stations = RadioStationsIO.ReadStations();
			// ReadStations returns an empty array when the file is missing.
			if (stations.Length == 0)
				stations = new Station[6];
			stations[position - 1] = station;
			WriteStations(stations);
		}

		private void Stations_Load(object sender, EventArgs e)
		{
			// The font is set on Load, not in the constructor, because MainForm creates this
			// form only to call SetStation.
			this.Font = radioFont.GetMemFont(7);
			// Slots are matched by document order, as RadioStationsIO reads them.
			Station[] stations = RadioStationsIO.ReadStations();
			for (int i = 0; i < stations.Length; i++)
			{
				if (stations[i] != null)
				{
					txtNames[i].Text = stations[i].Name;
					txtUrls[i].Text = stations[i].Url;
				}
			}
		}

		private void buttOk_Click(object sender, EventArgs e)
		{
			Station[] stations = new Station[6];
			for (int i = 0; i < 6; i++)
			{
				stations[i] = new Station() { Name = txtNames[i].Text, Url = txtUrls[i].Text };
			}
			WriteStations(stations);
			// buttOk has DialogResult.OK, so the dialog closes after this handler.
		}

		/// <summary>
		/// Writes six slots with positions 1 to 6; a null slot is written with an empty name
		/// and URL.
		/// </summary>
		private void WriteStations(Station[] stations)
		{
			// With a null encoding, XmlTextWriter writes UTF-8.
			XmlTextWriter writer = new XmlTextWriter(stationConfigPath, null);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("stations");
			for (int i = 0; i < 6; i++)
			{
				writer.WriteStartElement("station");
				writer.WriteElementString("position", (i + 1).ToString());
				writer.WriteElementString("name", stations[i] != null ? stations[i].Name : String.Empty);
				writer.WriteElementString("url", stations[i] != null ? stations[i].Url : String.Empty);
				writer.WriteEndElement();
			}
			writer.WriteEndDocument();
			writer.Close();
		}
	}
}
