/*
 * Plays a stream and renders the SpectrumLine visual twice, once for the live stream and once for
 * handle -1 at position 0. The playing image must contain the spectrum line and station text,
 * while the stopped one must be entirely black.
 */
using System.Drawing;
using Xunit;

namespace Webradio2.Tests
{
	public class ScreenTests
	{
		[Fact]
		public void PlayingStreamDrawsItsSpectrumOnTheScreen()
		{
			RadioBass radioBass = new RadioBass();
			radioBass.InitBass();
			radioBass.LoadStation(TestRadio.Url("/stream/1003/1"));
			System.Threading.Thread.Sleep(1500);
			Font font = new Font(FontFamily.GenericSansSerif, 6);
			Bitmap playing = (Bitmap)RadioVisuals.GetVisualImage(radioBass.GetStream, VisualStyle.SpectrumLine, new Size(278, 88), radioBass.GetStreamPosition, radioBass.GetStationInfo, Color.Black, Color.Lime, Color.Red, font, Color.White);
			Bitmap stopped = (Bitmap)RadioVisuals.GetVisualImage(-1, VisualStyle.SpectrumLine, new Size(278, 88), 0, radioBass.GetStationInfo, Color.Black, Color.Lime, Color.Red, font, Color.White);
			radioBass.Stop();

			bool spectrum = false, text = false, differs = false;
			for (int x = 0; x < playing.Width; x++)
				for (int y = 0; y < playing.Height; y++)
				{
					Color c = playing.GetPixel(x, y);
					// Near-pure green matches the Lime passed as the first colour; near-white
					// pixels match the White font colour.
					spectrum |= c.G > 240 && c.R < 16 && c.B < 16;
					text |= c.R > 200 && c.G > 200 && c.B > 200;
					differs |= c.ToArgb() != stopped.GetPixel(x, y).ToArgb();
					// Station info is passed here too, yet the stopped image must show no text at
					// all.
					Assert.Equal(Color.Black.ToArgb(), stopped.GetPixel(x, y).ToArgb());
				}
			Assert.True(spectrum, "the spectrum line in colour 1");
			Assert.True(text, "the station text in the font colour");
			Assert.True(differs);
		}
	}
}
