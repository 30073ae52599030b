using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Webradio2.Tests
{
	public class RecordTests : IDisposable
	{
		private readonly string folder = Path.Combine(Application.StartupPath, "recordings");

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

		private static bool Decodes(string file)
		{
			string args = file.EndsWith(".ogg") ? "oggdec -o /dev/null \"" + file + "\"" : "lame --decode \"" + file + "\" /dev/null";
			Process decoder = Process.Start(new ProcessStartInfo("sh", "-c '" + args + "'") { UseShellExecute = false, RedirectStandardError = true });
			decoder.StandardError.ReadToEnd();
			decoder.WaitForExit();
			return decoder.ExitCode == 0 && new FileInfo(file).Length > 4000;
		}

		private static RadioBass Tune(string path)
		{
			RadioBass radioBass = new RadioBass();
			radioBass.InitBass();
			radioBass.LoadStation(TestRadio.Url(path));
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
			title = radioBass.GetStationInfo.Artist + " - " + radioBass.GetStationInfo.Title;
			Record record = new Record(null);
			record.Start(radioBass, false);
			Assert.True(record.Recording);
			Thread.Sleep(2000);
			// Freeing the stream (another station, Stop playing) ends the recording with it.
			radioBass.Stop();
			Assert.False(record.Recording);
			record.Stop(radioBass.GetStream);
			File.Delete(TestRadio.ConfigFile("record.xml"));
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
			Assert.EndsWith(".ogg", RecordFor("<encoder>1</encoder><outfile_ext>.ogg</outfile_ext></base></recording>", out title));
			Assert.EndsWith(".mp3", RecordFor("<encoder>2</encoder><custom_encoder_index>0</custom_encoder_index><outfile_ext>.mp3</outfile_ext></base>"
				+ "<custom_encoders><custom_encoder><name>lame 64</name><executable_path>lame</executable_path><arguments>--quiet -b 64 -</arguments>"
				+ "<file_extension>.mp3</file_extension><custom_encoder_outputsampledata>1</custom_encoder_outputsampledata></custom_encoder></custom_encoders></recording>", out title));
		}

		[Fact]
		public void SplitStartsAFileForEachTitle()
		{
			RadioBass radioBass = Tune("/stream/1003/1");
			Record record = new Record(null);
			record.Start(radioBass, true);
			TestRadio.WaitFor(() => { record.Split(radioBass, true); return Directory.GetFiles(folder).Length > 1; }, 10);
			Thread.Sleep(1000);
			record.Stop(radioBass.GetStream);
			radioBass.Stop();

			string[] files = Directory.GetFiles(folder, "*.mp3");
			Assert.Equal(2, files.Length);
			string titles = "Bill Evans - Waltz for Debby.mp3 Chet Baker - My Funny Valentine.mp3 Stan Getz - The Girl from Ipanema.mp3";
			foreach (string file in files)
			{
				Assert.Contains(Path.GetFileName(file), titles);
				Assert.True(Decodes(file), file);
			}
		}
	}
}
