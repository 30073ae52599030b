/*
 * Tests recording to files, the encoder settings form, the recordings browser and title splitting
 * against a local test radio server. Every test shares the record.xml config file and the
 * recordings folder, which the constructor and Dispose clear, so each test starts as a fresh
 * install. RecordFor is the common path: write optional settings, tune, record two seconds, stop,
 * then require exactly one file that an external decoder accepts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Un4seen.Bass;
using Xunit;

namespace Webradio2.Tests
{
	public class RecordTests : IDisposable
	{
		private readonly string folder = Path.Combine(Application.StartupPath, "recordings");

		/// <summary>
		/// xUnit builds a new instance for every test, so this runs before each one and Dispose
		/// after it.
		/// </summary>
		public RecordTests()
		{
			// A fresh install: no record settings, the default folder.
			File.Delete(TestRadio.ConfigFile("record.xml"));
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		public void Dispose()
		{
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		/// <summary>
		/// Picks oggdec for .ogg files and lame for anything else, both writing to /dev/null; a
		/// zero exit code alone is not enough, the file must also exceed 4000 bytes, so a
		/// near-empty recording fails.
		/// </summary>
		private static bool Decodes(string file)
		{
			string args = file.EndsWith(".ogg") ? "oggdec -o /dev/null \"" + file + "\"" : "lame --decode \"" + file + "\" /dev/null";
			Process decoder = Process.Start(new ProcessStartInfo("sh", "-c '" + args + "'") { UseShellExecute = false, RedirectStandardError = true });
			// Stderr is drained before WaitForExit so a full error pipe cannot stall the decoder.
			decoder.StandardError.ReadToEnd();
			decoder.WaitForExit();
			return decoder.ExitCode == 0 && new FileInfo(file).Length > 4000;
		}

		private static RadioBass Tune(string path)
		{
			RadioBass radioBass = new RadioBass();
			radioBass.InitBass();
			radioBass.LoadStation(TestRadio.Url(path));
			// Waits up to five seconds for stream metadata; the result is ignored, so a late title
			// shows up as a wrong file name in the caller's assert.
			TestRadio.WaitFor(() => radioBass.GetStationInfo.Title != "n/a", 5);
			return radioBass;
		}

		/// <summary>
		/// Records two seconds with the given record settings (none: a fresh install) and returns
		/// the one file, which must decode.
		/// </summary>
		private string RecordFor(string settings, out string title)
		{
			if (settings != null)
				File.WriteAllText(TestRadio.ConfigFile("record.xml"), "<recording><base><recording_folder>" + folder + "</recording_folder>" + settings);
			RadioBass radioBass = Tune("/stream/3002/1");
			// Read before recording, because the fresh-install file name is expected to match this
			// title.
			title = radioBass.GetStationInfo.Artist + " - " + radioBass.GetStationInfo.Title;
			Record record = new Record(null);
			record.Start(radioBass, false);
			Assert.True(record.Recording);
			Thread.Sleep(2000);
			// Freeing the stream (another station, Stop playing) ends the recording with it.
			radioBass.Stop();
			Assert.False(record.Recording);
			record.Stop(radioBass.GetStream);
			// Settings are removed before the asserts, so a failing check does not leave them
			// behind for the next RecordFor or test.
			File.Delete(TestRadio.ConfigFile("record.xml"));
			// Single fails on zero or several files; deleting the file below lets a second call in
			// the same test find only its own.
			string file = Assert.Single(Directory.GetFiles(folder));
			Assert.True(Decodes(file), file);
			File.Delete(file);
			return Path.GetFileName(file);
		}

		[Fact]
		public void RecordingOfAFreshInstallIsAnMp3NamedAfterTheTitle()
		{
			string title;
			string file = RecordFor(null, out title);
			Assert.Equal(title + ".mp3", file);
		}

		[Fact]
		public void OggAndCustomEncodersRecordFilesThatDecode()
		{
			string title;
			// The caller closes the base and recording elements that RecordFor leaves open;
			// encoder 2 uses custom encoder 0, lame at 64 kbps reading the audio from standard
			// input ("-").
			Assert.EndsWith(".ogg", RecordFor("<encoder>1</encoder><outfile_ext>.ogg</outfile_ext></base></recording>", out title));
			Assert.EndsWith(".mp3", RecordFor("<encoder>2</encoder><custom_encoder_index>0</custom_encoder_index><outfile_ext>.mp3</outfile_ext></base>"
				+ "<custom_encoders><custom_encoder><name>lame 64</name><executable_path>lame</executable_path><arguments>--quiet -b 64 -</arguments>"
				+ "<file_extension>.mp3</file_extension><custom_encoder_outputsampledata>1</custom_encoder_outputsampledata></custom_encoder></custom_encoders></recording>", out title));
		}

		private static string Custom(string name)
		{
			// The name doubles as the extension, so encoder "b" writes ".b" and the test can see
			// which entry drives Outfile_ext.
			return "<custom_encoder><name>" + name + "</name><executable_path>lame</executable_path><arguments>-</arguments><file_extension>." + name
				+ "</file_extension><custom_encoder_outputsampledata>1</custom_encoder_outputsampledata></custom_encoder>";
		}

		[Fact]
		public void CustomEncoderIsTheOneSelectedInTheList()
		{
			// Index 2 is the third entry, so "c" starts selected.
			File.WriteAllText(TestRadio.ConfigFile("record.xml"), "<recording><base><encoder>2</encoder><custom_encoder_index>2</custom_encoder_index>"
				+ "<outfile_ext>.c</outfile_ext></base><custom_encoders>" + Custom("a") + Custom("b") + Custom("c") + "</custom_encoders></recording>");
			using (FormRecSettings settings = new FormRecSettings(null))
			{
				settings.Show();
				ComboBox encoders = MainFormTests.Field<ComboBox>(settings, "cbEncoder");
				ComboBox customEncoders = MainFormTests.Field<ComboBox>(settings, "cbCustomEncoder");
				Assert.Equal("c", settings.CustomEncoder.Name);
				customEncoders.SelectedIndex = 1;
				Assert.Equal("b", settings.CustomEncoder.Name);
				Assert.Equal(".b", settings.Outfile_ext);

				// Back to Lame, the last two encoders deleted, then Custom again.
				encoders.SelectedIndex = 0;
				MainFormTests.Field<Button>(settings, "buttDeleteCustom").PerformClick();
				customEncoders.SelectedIndex = 1;
				MainFormTests.Field<Button>(settings, "buttDeleteCustom").PerformClick();
				encoders.SelectedIndex = 2;
				Assert.Equal("a", settings.CustomEncoder.Name);
				Assert.Equal(".a", settings.Outfile_ext);
			}
			File.Delete(TestRadio.ConfigFile("record.xml"));
		}

		[Fact]
		public void RecordingsPlayTheSelectedFileAndRename()
		{
			Directory.CreateDirectory(folder);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tone.mp3"), Path.Combine(folder, "a.mp3"));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tone.mp3"), Path.Combine(folder, "b.mp3"));
			// Bass is initialised before the form so its Play button has a device to use.
			new RadioBass().InitBass();
			using (Recordings recordings = new Recordings(folder))
			{
				recordings.Show();
				ListView list = MainFormTests.Field<ListView>(recordings, "lvFiles");
				Assert.Equal(2, list.Items.Count);
				ListViewItem first = list.Items[0];
				MainFormTests.Field<Button>(recordings, "buttPlay").PerformClick();
				// Stream handles are read from the private field so the paused and the new stream
				// can be compared.
				int paused = MainFormTests.Field<int>(recordings, "bassStream");
				MainFormTests.Field<Button>(recordings, "buttPause").PerformClick();

				// Another file selected: Play leaves the paused one and plays that.
				first.Selected = false;
				list.Items[1].Selected = true;
				MainFormTests.Field<Button>(recordings, "buttPlay").PerformClick();
				int playing = MainFormTests.Field<int>(recordings, "bassStream");
				Assert.NotEqual(paused, playing);
				Assert.Equal(BASSActive.BASS_ACTIVE_STOPPED, Bass.BASS_ChannelIsActive(paused));
				Assert.Equal(BASSActive.BASS_ACTIVE_PLAYING, Bass.BASS_ChannelIsActive(playing));

				// A rename rebuilds the list with the new name, so the control must not write the
				// label onto the item that now stands at that index.
				string name = list.Items[1].Text;
				// The handler is invoked directly, as a real label edit needs user input; index 1
				// is the item whose text was saved in name.
				LabelEditEventArgs rename = new LabelEditEventArgs(1, "renamed.mp3");
				typeof(Recordings).GetMethod("lvFiles_AfterLabelEdit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(recordings, new object[] { list, rename });
				Assert.True(rename.CancelEdit);
				Assert.False(File.Exists(Path.Combine(folder, name)));
				Assert.True(File.Exists(Path.Combine(folder, "renamed.mp3")));
				// Both items are checked because the rebuilt list's order is not assumed.
				Assert.Contains("renamed.mp3", new[] { list.Items[0].Text, list.Items[1].Text });
				recordings.Close();
			}
		}

		[Fact]
		public void SplitStartsAFileForEachTitle()
		{
			RadioBass radioBass = Tune("/stream/1003/1");
			Record record = new Record(null);
			record.Start(radioBass, true);
			// Split is retried on every poll, for up to ten seconds, until a second file exists;
			// the following second gives that file enough audio to decode.
			TestRadio.WaitFor(() => { record.Split(radioBass, true); return Directory.GetFiles(folder).Length > 1; }, 10);
			Thread.Sleep(1000);
			// Here the recording is stopped before the stream, the reverse of RecordFor.
			record.Stop(radioBass.GetStream);
			radioBass.Stop();

			string[] files = Directory.GetFiles(folder, "*.mp3");
			Assert.Equal(2, files.Length);
			// Contains on a string is a substring test, so each file may be any of these three
			// titles.
			string titles = "Bill Evans - Waltz for Debby.mp3 Chet Baker - My Funny Valentine.mp3 Stan Getz - The Girl from Ipanema.mp3";
			foreach (string file in files)
			{
				Assert.Contains(Path.GetFileName(file), titles);
				Assert.True(Decodes(file), file);
			}
		}
	}
}
