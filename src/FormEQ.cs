using System;
using System.Globalization;
using System.Windows.Forms;
using Blue.Windows;
using Un4seen.Bass;
using Webradio2.Equalizer;

namespace Webradio2
{
	/// <summary>
	/// The equalizer window: ten one-octave bands (31 Hz to 16 kHz) put on the playing stream as
	/// BASS parametric EQ effects, a gain that lifts or lowers every band, and an on/off switch.
	/// A slider at 50 is 0 dB, 0 is -15 dB and 100 is +15 dB. MainForm places, shows and hides the
	/// window; closing it by the user only hides it.
	/// </summary>
	public partial class FormEQ : Form
	{
		/// <summary>
		/// Centre frequencies of the bands in Hz, in slider order.
		/// </summary>
		private static readonly float[] centers = { 31f, 62f, 125f, 250f, 500f, 1000f, 2000f, 4000f, 8000f, 16000f };
		/// <summary>
		/// Bandwidth of each band in semitones: one octave, the spacing of the centres.
		/// </summary>
		private const float bandwidth = 12f;
		private const float maxDb = 15f;

		private readonly EQSlider[] bands;
		/// <summary>
		/// The fx handle of each band on the stream, 0 where the band is not on it. LoadStation
		/// calls InitEQ and StopEQ on its own thread, so fx and stream are used under fxLock.
		/// </summary>
		private readonly int[] fx = new int[centers.Length];
		private readonly object fxLock = new object();
		private int stream;
		private bool hasStream;
		private float gain;
		private bool settingGain;
		private readonly StickyWindow stickyWindow;

		public FormEQ()
		{
			InitializeComponent();
			// It snaps to the main window, whose StickyWindow drags it along.
			stickyWindow = new StickyWindow(this) { StickOnMove = true };
			bands = new EQSlider[] { tbBand31, tbBand62, tbBand125, tbBand250, tbBand500, tbBand1k, tbBand2k, tbBand4k, tbBand8k, tbBand16k };
			foreach (EQSlider band in bands)
			{
				band.ValueChanged += new EventHandler(band_ValueChanged);
			}
		}

		#region Public interface

		/// <summary>
		/// Remembers the stream and puts the ten bands on it. The bands of an earlier stream are
		/// taken off that one first.
		/// </summary>
		public void InitEQ(int stream)
		{
			lock (fxLock)
			{
				RemoveFX();
				this.stream = stream;
				hasStream = stream != 0 && stream != -1;
				ApplyFX();
			}
		}

		/// <summary>
		/// Takes the bands off the remembered stream. The stream is kept, so switching the
		/// equalizer on again puts them back.
		/// </summary>
		public void StopEQ()
		{
			lock (fxLock)
			{
				RemoveFX();
			}
		}

		/// <summary>
		/// The on/off state. On puts the bands on the current stream, off takes them away.
		/// </summary>
		public bool EQRunning
		{
			get
			{
				return cbEQOn.Checked;
			}
			set
			{
				cbEQOn.Checked = value;
			}
		}

		/// <summary>
		/// The gain in dB (-15 to 15), added to the dB of every band.
		/// </summary>
		public float Gain
		{
			get
			{
				return gain;
			}
			set
			{
				float g = float.IsNaN(value) ? 0f : Math.Max(-maxDb, Math.Min(maxDb, value));
				gain = g;
				settingGain = true;
				try
				{
					tbGain.Value = DbToSlider(g);
				}
				finally
				{
					settingGain = false;
				}
				UpdateAllBands();
			}
		}

		/// <summary>
		/// The ten band slider values, separated by ';' (invariant culture), e.g. "50;50;62;…".
		/// A string that is not ten numbers leaves the sliders as they are.
		/// </summary>
		public string SettingsEQValues
		{
			get
			{
				string[] values = new string[bands.Length];
				for (int i = 0; i < bands.Length; i++)
				{
					values[i] = bands[i].Value.ToString(CultureInfo.InvariantCulture);
				}
				return string.Join(";", values);
			}
			set
			{
				if (value == null)
					return;
				string[] parts = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length != bands.Length)
					return;
				int[] parsed = new int[parts.Length];
				for (int i = 0; i < parts.Length; i++)
				{
					if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed[i]))
						return;
				}
				for (int i = 0; i < bands.Length; i++)
				{
					bands[i].Value = parsed[i];
				}
			}
		}

		#endregion Public interface

		#region Effects

		private static float SliderToDb(int value)
		{
			return (value - 50) * maxDb / 50f;
		}

		private static int DbToSlider(float db)
		{
			return (int)Math.Round(50 + db * 50f / maxDb);
		}

		private float BandGain(int band)
		{
			return Math.Max(-maxDb, Math.Min(maxDb, SliderToDb(bands[band].Value) + gain));
		}

		/// <summary>
		/// Puts the bands that are not yet on the stream on it and sets the parameters of all.
		/// Called under fxLock.
		/// </summary>
		private void ApplyFX()
		{
			if (!hasStream)
				return;
			for (int i = 0; i < fx.Length; i++)
			{
				if (fx[i] == 0)
					fx[i] = Bass.BASS_ChannelSetFX(stream, BASSFXType.BASS_FX_PARAMEQ, 0);
				SetBand(i);
			}
		}

		/// <summary>
		/// Called under fxLock.
		/// </summary>
		private void RemoveFX()
		{
			for (int i = 0; i < fx.Length; i++)
			{
				if (fx[i] != 0)
					Bass.BASS_ChannelRemoveFX(stream, fx[i]);
				fx[i] = 0;
			}
		}

		/// <summary>
		/// Called under fxLock.
		/// </summary>
		private void SetBand(int band)
		{
			if (fx[band] != 0)
				Bass.BASS_FXSetParameters(fx[band], new BASS_FXPARAMEQ(centers[band], bandwidth, BandGain(band)));
		}

		private void UpdateAllBands()
		{
			lock (fxLock)
			{
				for (int i = 0; i < fx.Length; i++)
				{
					SetBand(i);
				}
			}
		}

		#endregion Effects

		#region Event handlers

		private void band_ValueChanged(object sender, EventArgs e)
		{
			int band = Array.IndexOf(bands, sender);
			if (band < 0)
				return;
			lock (fxLock)
			{
				SetBand(band);
			}
		}

		private void tbGain_ValueChanged(object sender, EventArgs e)
		{
			// The Gain setter keeps its exact value; only a slider move sets it from the slider.
			if (settingGain)
				return;
			gain = SliderToDb(tbGain.Value);
			UpdateAllBands();
		}

		private void cbEQOn_CheckedChanged(object sender, EventArgs e)
		{
			lock (fxLock)
			{
				if (cbEQOn.Checked)
					ApplyFX();
				else
					RemoveFX();
			}
		}

		private void FormEQ_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The X only hides the window, so MainForm can show it again.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}

		#endregion Event handlers
	}
}
