/*
 * Each call builds a new bitmap for the main window's screen. It fills the background and, while a
 * stream plays, draws its FFT spectrum as a shaded line, then writes the station, artist, title,
 * type, bitrate and elapsed time at the top left.
 */
using System;
using System.Drawing;
using Un4seen.Bass;

namespace Webradio2
{
	public enum VisualStyle
	{
		SpectrumLine
	}

	/// <summary>
	/// Draws the screen of the main window: the spectrum of the playing stream and what is playing.
	/// </summary>
	public static class RadioVisuals
	{
		private static readonly float[] fft = new float[512];

		public static Image GetVisualImage(int stream, VisualStyle style, Size size, long position, StationInfo stationInfo, Color screenColor, Color spectrumColor1, Color spectrumColor2, Font screenFont, Color screenFontColor)
		{
			// Math.Max keeps each side at least one pixel, because a Bitmap cannot be zero wide or
			// high.
			Bitmap image = new Bitmap(Math.Max(size.Width, 1), Math.Max(size.Height, 1));
			using (Graphics g = Graphics.FromImage(image))
			{
				g.Clear(screenColor);
				// -1 is the player's "no stream" value, so the screen stays blank and shows no
				// text.
				if (stream == -1)
					return image;
				if (style == VisualStyle.SpectrumLine)
					DrawSpectrumLine(g, stream, image.Width, image.Height, spectrumColor1, spectrumColor2);
				// position is in bytes and is converted to seconds here. Math.Max turns a negative
				// result into zero time.
				TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, Bass.BASS_ChannelBytes2Seconds(stream, position)));
				string text = stationInfo.Station + Environment.NewLine
					+ stationInfo.Artist + " - " + stationInfo.Title + Environment.NewLine
					+ String.Format("{0} {1} kbps {2:00}:{3:00}", stationInfo.StreamType, stationInfo.Bitrate, (int)time.TotalMinutes, time.Seconds);
				using (Brush brush = new SolidBrush(screenFontColor))
					g.DrawString(text, screenFont, brush, 2, 2);
			}
			return image;
		}

		/// <summary>
		/// One point a pixel column from the lower half of the FFT, each segment shaded from
		/// spectrum colour 1 at the bottom to colour 2 at the top.
		/// </summary>
		private static void DrawSpectrumLine(Graphics g, int stream, int width, int height, Color color1, Color color2)
		{
			lock (fft)
			{
				// FFT1024 fills all 512 floats. On a failed call the buffer is cleared, which
				// draws a flat line.
				if (Bass.BASS_ChannelGetData(stream, fft, (int)BASSData.BASS_DATA_FFT1024) < 0)
					Array.Clear(fft, 0, fft.Length);
				PointF last = PointF.Empty;
				for (int x = 0; x < width; x++)
				{
					// Bins 1 to 256 are spread over the width, skipping bin 0. For example, at
					// width 200 and x 100 this gives 1 + 100*256/200 = 129.
					int bin = 1 + x * (fft.Length / 2) / width;
					// The square root and the factor of two lift quiet levels before the cap at 1.
					// For example, 0.04 becomes 0.4.
					float level = Math.Min(1f, (float)Math.Sqrt(fft[bin]) * 2f);
					PointF point = new PointF(x, height - 1 - level * (height - 1));
					if (x > 0)
					{
						float top = (height - 1 - Math.Min(point.Y, last.Y)) / (height - 1);
						using (Pen pen = new Pen(Blend(color1, color2, top)))
							g.DrawLine(pen, last, point);
					}
					last = point;
				}
			}
		}

		private static Color Blend(Color color1, Color color2, float t)
		{
			// This blends linearly and the result is always opaque. For example, at t 0.5 a red of
			// 0 and a red of 200 give 100.
			return Color.FromArgb(
				(int)(color1.R + (color2.R - color1.R) * t),
				(int)(color1.G + (color2.G - color1.G) * t),
				(int)(color1.B + (color2.B - color1.B) * t));
		}
	}
}
