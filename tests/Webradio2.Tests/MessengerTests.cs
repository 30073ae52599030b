using System;
using System.IO;
using Xunit;

namespace Webradio2.Tests
{
	public class MessengerTests
	{
		[Fact]
		public void NowPlayingMessageReachesMessenger()
		{
			// The user32 stand-in writes each message as a line to WEBRADIO2_MSN_LOG. Other tests
			// may send the closing message meanwhile, so the line is looked for among all.
			string log = Path.GetTempFileName();
			string previous = Environment.GetEnvironmentVariable("WEBRADIO2_MSN_LOG");
			Environment.SetEnvironmentVariable("WEBRADIO2_MSN_LOG", log);
			try
			{
				MSN.SendMSNMessage(true, MSN.Category.Music, "Some Artist - Some Title");
				Assert.Contains("\\0Music\\01\\0{0}\\0Some Artist - Some Title\\0\\0\\0\\0\\0", File.ReadAllLines(log));
			}
			finally
			{
				Environment.SetEnvironmentVariable("WEBRADIO2_MSN_LOG", previous);
				File.Delete(log);
			}
		}
	}
}
