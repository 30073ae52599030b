using Xunit;

namespace Webradio2.Tests
{
	public class MessengerTests
	{
		[Fact]
		public void NowPlayingMessageCarriesTheTitle()
		{
			Assert.Equal("\\0Music\\01\\0{0}\\0Miles Davis - So What\\0\\0\\0\\0\\0", MSN.BuildMessage(true, MSN.Category.Music, "Miles Davis - So What"));
			Assert.Equal("\\0Music\\00\\0{0}\\0\\0\\0\\0\\0\\0", MSN.BuildMessage(false, MSN.Category.Music, ""));
		}
	}
}
