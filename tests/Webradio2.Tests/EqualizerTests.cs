using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Un4seen.Bass;
using Xunit;

namespace Webradio2.Tests
{
	public class EqualizerTests
	{
		private const string Values = "10;20;30;40;50;60;70;80;90;100";

		[Fact]
		public void SettingsRoundTripThroughMainForm()
		{
			MainForm frm = NewMainForm();
			string settingsFile = TestRadio.ConfigFile("settings.xml");
			string saved = File.Exists(settingsFile) ? File.ReadAllText(settingsFile) : null;
			try
			{
				// What SettingsIO writes at exit the next start reads back, with the same state.
				foreach (bool on in new[] { true, false })
				{
					frm.EQOn = on;
					frm.EQGain = -4.5f;
					frm.EQvalues = Values;
					new SettingsIO().SaveSettings(frm);
					MainForm restarted = NewMainForm();
					try
					{
						Assert.Equal(on, restarted.EQOn);
						Assert.Equal(-4.5f, restarted.EQGain);
						Assert.Equal(Values, restarted.EQvalues);
					}
					finally
					{
						DisposeMainForm(restarted);
					}
				}

				// A malformed values or preamp attribute does not stop the read.
				File.WriteAllText(settingsFile, "<settings><Equalizer on=\"True\" preamp=\"x\" values=\"1;2\" /></settings>");
				new SettingsIO().ReadSettings(frm);
				Assert.True(frm.EQOn);
				Assert.Equal(Values, frm.EQvalues);
				Assert.Equal(0f, frm.EQGain);
			}
			finally
			{
				if (saved != null)
					File.WriteAllText(settingsFile, saved);
				else
					File.Delete(settingsFile);
				DisposeMainForm(frm);
			}
		}

		[Fact]
		public void NextStreamGetsTheBands()
		{
			MainForm frm = NewMainForm();
			try
			{
				RadioBass radioBass = MainFormTests.Field<RadioBass>(frm, "radioBass");
				FormEQ eq = MainFormTests.Field<FormEQ>(frm, "frmEQ");
				frm.EQOn = true;
				typeof(MainForm).GetMethod("LoadStation", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { TestRadio.Url("/sbin/shoutcast-playlist.pls?rn=1001") });
				typeof(MainForm).GetMethod("buttNext_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, EventArgs.Empty });
				MainFormTests.Field<Thread>(frm, "loadThread").Join();

				Assert.Equal(2, radioBass.GetPlaylistPos);
				Assert.Equal(radioBass.GetStream, MainFormTests.Field<int>(eq, "stream"));
				Assert.DoesNotContain(0, MainFormTests.Field<int[]>(eq, "fx"));
				radioBass.Stop();
			}
			finally
			{
				DisposeMainForm(frm);
			}
		}

		[Fact]
		public void FourKilohertzBandChangesAFourKilohertzTone()
		{
			string dir = Path.Combine(Path.GetTempPath(), "eqtest-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				string mp3 = MakeToneMp3(dir, 4000, 4);
				Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, IntPtr.Zero);
				int stream = Bass.BASS_StreamCreateFile(mp3, 0, 0, BASSStream.BASS_DEFAULT);
				Assert.NotEqual(0, stream);
				using (FormEQ eq = new FormEQ())
				{
					try
					{
						eq.EQRunning = true;
						eq.SettingsEQValues = "50;50;50;50;50;50;50;0;50;50";
						eq.InitEQ(stream);
						Bass.BASS_ChannelPlay(stream, false);
						Thread.Sleep(800);
						float down = LevelAt(stream, 4000);

						// Moving the 4k band changes the running filter at once.
						eq.SettingsEQValues = "50;50;50;50;50;50;50;100;50;50";
						Thread.Sleep(600);
						float up = LevelAt(stream, 4000);

						Assert.True(up > 0, "the tone is playing");
						// +15 dB against -15 dB is 30 dB (about 30 times); ask for at least 12 dB.
						Assert.True(up > 4 * down, "4 kHz at +15 dB: " + up + ", at -15 dB: " + down);
					}
					finally
					{
						eq.StopEQ();
						Bass.BASS_StreamFree(stream);
					}
				}
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		/// <summary>
		/// A MainForm with a window handle: its constructor posts the building of the preset menu
		/// to the form, which needs the handle.
		/// </summary>
		private static MainForm NewMainForm()
		{
			MainForm frm = new MainForm();
			Assert.NotEqual(IntPtr.Zero, frm.Handle);
			return frm;
		}

		/// <summary>
		/// Closing MainForm ends the process (Environment.Exit), so it is disposed instead, once the
		/// preset menu is built, and with the timer that starts the version check stopped.
		/// </summary>
		private static void DisposeMainForm(MainForm frm)
		{
			ToolStripItem presets = frm.MainMenuStrip.Items.Find("mnuPreset", true)[0];
			TestRadio.WaitFor(() => presets.Enabled, 20);
			MainFormTests.Field<System.Windows.Forms.Timer>(frm, "hideBassTimer").Enabled = false;
			frm.Dispose();
		}

		/// <summary>
		/// The largest FFT magnitude (BASS_DATA_FFT1024, 44.1 kHz) in the bins next to freq.
		/// </summary>
		private static float LevelAt(int stream, int freq)
		{
			float[] fft = new float[512];
			Assert.True(Bass.BASS_ChannelGetData(stream, fft, (int)BASSData.BASS_DATA_FFT1024) > 0);
			int bin = (int)Math.Round(freq * 1024.0 / 44100);
			return Math.Max(fft[bin - 1], Math.Max(fft[bin], fft[bin + 1]));
		}

		/// <summary>
		/// A mono 44.1 kHz sine at a tenth of full scale, encoded by lame.
		/// </summary>
		private static string MakeToneMp3(string dir, int freq, int seconds)
		{
			string wav = Path.Combine(dir, "tone.wav");
			string mp3 = Path.Combine(dir, "tone.mp3");
			const int rate = 44100;
			int samples = rate * seconds;
			using (BinaryWriter w = new BinaryWriter(File.Create(wav)))
			{
				w.Write(Encoding.ASCII.GetBytes("RIFF"));
				w.Write(36 + samples * 2);
				w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
				w.Write(16);
				w.Write((short)1);
				w.Write((short)1);
				w.Write(rate);
				w.Write(rate * 2);
				w.Write((short)2);
				w.Write((short)16);
				w.Write(Encoding.ASCII.GetBytes("data"));
				w.Write(samples * 2);
				for (int i = 0; i < samples; i++)
				{
					w.Write((short)(3277 * Math.Sin(2 * Math.PI * freq * i / rate)));
				}
			}
			ProcessStartInfo psi = new ProcessStartInfo("lame", "--quiet \"" + wav + "\" \"" + mp3 + "\"") { UseShellExecute = false };
			using (Process lame = Process.Start(psi))
			{
				Assert.True(lame.WaitForExit(30000), "lame finishes");
				Assert.Equal(0, lame.ExitCode);
			}
			return mp3;
		}
	}
}
