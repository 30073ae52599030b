/*
 * Drives RadioBass directly, without a form, against the test radio server. Each test builds a
 * fresh player, loads a station address, and checks the status, playlist position and length,
 * stream handle and channel volume. A player that is stopped, or that failed to load, reports
 * stream -1 and status Stopped.
 */
using System;
using Un4seen.Bass;
using Xunit;

namespace Webradio2.Tests
{
	public class PlayerTests
	{
		/// <summary>
		/// Each test builds its own player with the same two calls, BASS first and its add-ons
		/// after.
		/// </summary>
		private static RadioBass NewPlayer()
		{
			RadioBass radioBass = new RadioBass();
			radioBass.InitBass();
			radioBass.InitAddons();
			return radioBass;
		}

		[Fact]
		public void PlaylistStationPlaysAndStepsWithinItsEntries()
		{
			RadioBass radioBass = NewPlayer();
			// This .pls playlist has two entries. Loading it plays the first, at position 1, since
			// positions count from 1.
			radioBass.LoadStation(TestRadio.Url("/sbin/shoutcast-playlist.pls?rn=1001"));
			Assert.Equal(PlayerStatus.Playing, radioBass.GetPlayerStatus);
			Assert.Equal(1, radioBass.GetPlaylistPos);
			Assert.Equal(2, radioBass.GetPlaylistLength);
			Assert.Equal("Smooth Jazz Lounge", radioBass.GetStationInfo.Station);
			Assert.True(TestRadio.WaitFor(() => radioBass.GetStationInfo.Title != "n/a", 5), "the title of the stream");
			string title = radioBass.GetStationInfo.Title;
			// The title must change once more, which shows that stream metadata keeps being read
			// while playing and not only at load.
			Assert.True(TestRadio.WaitFor(() => radioBass.GetStationInfo.Title != title, 10), "the title follows the stream");

			// GotoPrevious at position 1 stays at 1, and a second GotoNext at position 2 stays at
			// 2: stepping stops at the playlist's ends instead of wrapping.
			radioBass.GotoPrevious();
			Assert.Equal(1, radioBass.GetPlaylistPos);
			radioBass.GotoNext();
			radioBass.GotoNext();
			Assert.Equal(2, radioBass.GetPlaylistPos);
			Assert.Equal(PlayerStatus.Playing, radioBass.GetPlayerStatus);

			radioBass.Stop();
			Assert.Equal(-1, radioBass.GetStream);
			Assert.Equal(PlayerStatus.Stopped, radioBass.GetPlayerStatus);
		}

		[Fact]
		public void AsxAndDirectAddressesPlay()
		{
			RadioBass radioBass = NewPlayer();
			radioBass.LoadStation(TestRadio.Url("/sbin/shoutcast-playlist.asx?rn=2001"));
			Assert.Equal(PlayerStatus.Playing, radioBass.GetPlayerStatus);
			Assert.Equal(2, radioBass.GetPlaylistLength);
			radioBass.Stop();

			string direct = TestRadio.Url("/stream/3002/1");
			radioBass.LoadStation(direct);
			Assert.Equal(PlayerStatus.Playing, radioBass.GetPlayerStatus);
			Assert.Equal(1, radioBass.GetPlaylistLength);
			// A direct address becomes a playlist of one, and GetOriginalUrl returns it as given.
			Assert.Equal(direct, radioBass.GetOriginalUrl);
			radioBass.Stop();
		}

		[Fact]
		public void AddressThatDoesNotAnswerLeavesThePlayerStopped()
		{
			RadioBass radioBass = NewPlayer();
			// Neither a failing playlist request nor a port where nothing listens produces a
			// stream.
			radioBass.LoadStation(TestRadio.Url("/sbin/shoutcast-playlist.pls?rn=999999"));
			Assert.Equal(-1, radioBass.GetStream);
			radioBass.LoadStation("http://127.0.0.1:1/nothing");
			Assert.Equal(-1, radioBass.GetStream);
			Assert.Equal(PlayerStatus.Stopped, radioBass.GetPlayerStatus);
		}

		[Fact]
		public void VolumeAndMuteReachTheStream()
		{
			RadioBass radioBass = NewPlayer();
			radioBass.SetVolume(80);
			radioBass.LoadStation(TestRadio.Url("/stream/1002/1"));
			int freq = 0, volume = 0, pan = 0;
			// The volume is read from the BASS channel itself, so this checks what reached the
			// stream, not a value the player keeps.
			Bass.BASS_ChannelGetAttributes(radioBass.GetStream, ref freq, ref volume, ref pan);
			Assert.Equal(80, volume);

			radioBass.ToggleMute();
			// A volume set while muted is held back: the channel stays at 0 until the second
			// ToggleMute, when 30 appears.
			radioBass.SetVolume(30);
			Bass.BASS_ChannelGetAttributes(radioBass.GetStream, ref freq, ref volume, ref pan);
			Assert.True(radioBass.IsMuted);
			Assert.Equal(0, volume);

			radioBass.ToggleMute();
			Bass.BASS_ChannelGetAttributes(radioBass.GetStream, ref freq, ref volume, ref pan);
			Assert.Equal(30, volume);
			radioBass.Stop();
		}
	}
}
