/*
 * Runs MainForm as the program itself would and checks what a user sees after a start: the preset
 * menu lists the genres of the catalogue embedded in the assembly, and colours saved by SettingsIO
 * come back in a new MainForm. StartMainForm shows each form until its preset menu is enabled,
 * then hides it. Field reads private fields by reflection, and Genres reads genre names from a
 * gzip-compressed XML catalogue; the other test classes use both.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Webradio2.Tests
{
	public class MainFormTests
	{
		/// <summary>
		/// Looks the field up on the object's runtime type. A wrong name makes GetField return
		/// null, so the call then throws.
		/// </summary>
		internal static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		internal static List<string> Genres(Stream gzip)
		{
			XmlDocument doc = new XmlDocument();
			// The whole stream is decompressed into one document, and names are collected in
			// document order, so callers compare order as well as content.
			doc.Load(new GZipStream(gzip, CompressionMode.Decompress));
			List<string> genres = new List<string>();
			foreach (XmlNode genre in doc.GetElementsByTagName("genre"))
				genres.Add(genre.Attributes["name"].Value);
			return genres;
		}

		/// <summary>
		/// MainForm is only hidden afterwards: closing it ends the process, as the program wants.
		/// The timer that starts the version check is stopped, so no request leaves this machine.
		/// </summary>
		private static MainForm StartMainForm()
		{
			MainForm mainForm = new MainForm();
			Field<Timer>(mainForm, "hideBassTimer").Enabled = false;
			mainForm.Show();
			// The menu turns enabled once its building has finished, and the tests read or dispose
			// the form only after that.
			TestRadio.WaitFor(() => Field<ToolStripMenuItem>(mainForm, "mnuPreset").Enabled, 10);
			mainForm.Hide();
			return mainForm;
		}

		[Fact]
		public void PresetsMenuHoldsTheCatalogueGenres()
		{
			// With no presets file in config/, the menu must match the embedded catalogue exactly.
			File.Delete(TestRadio.ConfigFile("presets.xml.gz"));
			MainForm mainForm = StartMainForm();

			List<string> menu = new List<string>();
			foreach (ToolStripItem item in Field<ToolStripMenuItem>(mainForm, "mnuPreset").DropDownItems)
				menu.Add(item.Text);
			List<string> catalogue = Genres(typeof(MainForm).Assembly.GetManifestResourceStream("Webradio2.presets.xml.gz"));
			Assert.NotEmpty(catalogue);
			Assert.Equal(catalogue, menu);
		}

		[Fact]
		public void ScreenSettingsSurviveARestart()
		{
			string settingsFile = TestRadio.ConfigFile("settings.xml");
			MainForm mainForm = StartMainForm();
			mainForm.ScreenColor = Color.FromArgb(255, 0, 0, 128);
			mainForm.SpectrumColor1 = Color.Yellow;
			new SettingsIO().SaveSettings(mainForm);

			MainForm restarted = StartMainForm();
			// Colours are compared by ToArgb because Color equality also compares names:
			// Color.Yellow and a colour rebuilt from the same ARGB value are not Equal.
			Assert.Equal(Color.FromArgb(255, 0, 0, 128).ToArgb(), restarted.ScreenColor.ToArgb());
			Assert.Equal(Color.Yellow.ToArgb(), restarted.SpectrumColor1.ToArgb());
			File.Delete(settingsFile);
		}
	}
}
