using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Webradio2.Tests
{
	public class PresetListTests
	{
		[Fact]
		public void NewListHoldsTheCheckedGenresStationsWithinTheBitrates()
		{
			string presets = TestRadio.ConfigFile("presets.xml.gz");
			File.Delete(presets);
			File.Delete(TestRadio.ConfigFile("genres.xml"));
			IWebProxy system = WebRequest.DefaultWebProxy;
			WebRequest.DefaultWebProxy = new WebProxy(TestRadio.Url("/"));
			try
			{
				CreatePresetList dialog = new CreatePresetList();
				dialog.Show();
				ListView genres = MainFormTests.Field<ListView>(dialog, "lvGenres");
				Assert.True(TestRadio.WaitFor(() => MainFormTests.Field<Button>(dialog, "buttOk").Enabled && genres.Items.Count == 4, 10));
				foreach (ListViewItem item in genres.Items)
					item.Checked = item.Text == "Jazz" || item.Text == "80s";
				MainFormTests.Field<ComboBox>(dialog, "cbMinBitrate").SelectedItem = "64";
				MainFormTests.Field<ComboBox>(dialog, "cbMaxBitrate").SelectedItem = "128";
				typeof(CreatePresetList).GetMethod("buttOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
				Assert.True(TestRadio.WaitFor(() => dialog.DialogResult == DialogResult.OK, 20));

				XmlDocument doc = new XmlDocument();
				doc.Load(new System.IO.Compression.GZipStream(File.OpenRead(presets), System.IO.Compression.CompressionMode.Decompress));
				List<string> stations = new List<string>();
				foreach (XmlNode station in doc.GetElementsByTagName("station"))
					stations.Add(station.ParentNode.Attributes["name"].Value + " " + station.Attributes["id"].Value);
				Assert.Equal(new[] { "Jazz 1001", "Jazz 1002", "80s 4001", "80s 4002" }, stations);
				Assert.Contains("\"80s\"", File.ReadAllText(TestRadio.ConfigFile("genres.xml")));
			}
			finally
			{
				WebRequest.DefaultWebProxy = system;
				File.Delete(presets);
				File.Delete(TestRadio.ConfigFile("genres.xml"));
			}
		}
	}
}
