/*
 * Runs the CreatePresetList dialog against the test radio on a config folder with no presets,
 * backup or genres file; WebRequest reaches the radio through a process-wide proxy. One test
 * checks that the checked genres and the bitrate range decide which stations go into the new
 * presets.xml.gz. The other checks that when no station is picked, the file gets the embedded
 * catalogue's genres again. The OK button is pressed by invoking its private handler, and each
 * test clears the proxy and deletes the files it made, whatever the outcome.
 */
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
			try
			{
				CreatePresetList dialog = ShowOnAFreshConfig();
				foreach (ListViewItem item in MainFormTests.Field<ListView>(dialog, "lvGenres").Items)
					item.Checked = item.Text == "Jazz" || item.Text == "80s";
				// The expected station list below depends on this range as well as on the checked
				// genres.
				MainFormTests.Field<ComboBox>(dialog, "cbMinBitrate").SelectedItem = "64";
				MainFormTests.Field<ComboBox>(dialog, "cbMaxBitrate").SelectedItem = "128";
				ClickOk(dialog);
				// ClickOk returns before the list is written, so the file is read only after
				// DialogResult becomes OK.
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
				// DefaultWebProxy is shared by the whole process, so it is reset for the tests
				// that follow.
				WebRequest.DefaultWebProxy = null;
				File.Delete(presets);
				File.Delete(TestRadio.ConfigFile("genres.xml"));
			}
		}

		[Fact]
		public void NoStationsOnAFreshConfigRestoreTheBuiltInCatalogue()
		{
			string presets = TestRadio.ConfigFile("presets.xml.gz");
			try
			{
				CreatePresetList dialog = ShowOnAFreshConfig();
				ClickOk(dialog);
				// "No new list was created!" is shown on the dialog's worker thread, and closed there.
				Form message = null;
				// The lambda stores the found form in message, and Invoke then runs Close on the
				// thread that owns that message box.
				Assert.True(TestRadio.WaitFor(() => (message = OpenForm("Error")) != null, 10));
				message.Invoke(new MethodInvoker(message.Close));
				Assert.True(TestRadio.WaitFor(() => dialog.DialogResult == DialogResult.OK, 10));

				// Both sides are read with the same helper, so genre names and their order must
				// match.
				Assert.Equal(MainFormTests.Genres(typeof(MainForm).Assembly.GetManifestResourceStream("Webradio2.presets.xml.gz")), MainFormTests.Genres(File.OpenRead(presets)));
			}
			finally
			{
				WebRequest.DefaultWebProxy = null;
				File.Delete(presets);
			}
		}

		/// <summary>
		/// The dialog with no presets, genres or backup in config/, its genres read from the test
		/// radio through the proxy.
		/// </summary>
		private static CreatePresetList ShowOnAFreshConfig()
		{
			File.Delete(TestRadio.ConfigFile("presets.xml.gz"));
			File.Delete(TestRadio.ConfigFile("presets.xml.gz.bak"));
			File.Delete(TestRadio.ConfigFile("genres.xml"));
			// WebRequests that set no proxy of their own go to the test radio, whatever host the
			// dialog asks for.
			WebRequest.DefaultWebProxy = new WebProxy(TestRadio.Url("/"));
			CreatePresetList dialog = new CreatePresetList();
			dialog.Show();
			ListView genres = MainFormTests.Field<ListView>(dialog, "lvGenres");
			// The dialog is ready once OK is enabled and all four genres of the test radio are
			// listed.
			Assert.True(TestRadio.WaitFor(() => MainFormTests.Field<Button>(dialog, "buttOk").Enabled && genres.Items.Count == 4, 10));
			return dialog;
		}

		private static void ClickOk(CreatePresetList dialog)
		{
			typeof(CreatePresetList).GetMethod("buttOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
		}

		private static Form OpenForm(string text)
		{
			// Returns the first open form whose caption equals text, or null if there is none.
			foreach (Form form in Application.OpenForms)
				if (form.Text == text)
					return form;
			return null;
		}
	}
}
