/*
 * IsNewer accepts only a strictly higher version, not an equal one or HTML.
 */
using Xunit;

namespace Webradio2.Tests
{
	public class VersionTests
	{
		[Fact]
		public void OnlyAHigherVersionIsNew()
		{
			Assert.True(VersionChecker.IsNewer("2.1.0.0", "2.0.0.0"));
			Assert.False(VersionChecker.IsNewer("2.0.0.0", "2.0.0.0"));
			Assert.False(VersionChecker.IsNewer("<html>busy</html>", "2.0.0.0"));
		}
	}
}
