using System;
using System.IO;
using Xunit;

namespace Webradio2.Tests
{
	/// <summary>
	/// Favorites and preset slots are written to config/ beside the test assembly; each test
	/// restores the file it writes.
	/// </summary>
	public class FavoritesTests
	{
		[Fact]
		public void FavoritesAreReadBackInOrderAfterAddAndSave()
		{
			WithFileRestored("favorites.xml", () =>
			{
				FavoriteIO.AddFavorite(new Favorite() { Name = "First", Url = "http://first.example/listen.pls" });
				FavoriteIO.AddFavorite(new Favorite() { Name = "Second", Url = "http://second.example/listen.pls" });
				Favorite[] favorites = FavoriteIO.ReadFavorites();
				Assert.Equal(new[] { "First", "Second" }, Array.ConvertAll(favorites, f => f.Name));

				FavoriteIO.SaveFavorites(new[] { favorites[1] });

				Favorite[] read = FavoriteIO.ReadFavorites();
				Assert.Single(read);
				Assert.Equal("Second", read[0].Name);
				Assert.Equal("http://second.example/listen.pls", read[0].Url);
			});
		}

		[Fact]
		public void SetStationWritesAllSixSlots()
		{
			WithFileRestored("stations.xml", () =>
			{
				// Stations is a Form, so this needs a display (Xvfb under Mono).
				new Stations().SetStation(3, new Station() { Name = "Three", Url = "http://three.example/" });

				Station[] stations = RadioStationsIO.ReadStations();
				Assert.Equal(6, stations.Length);
				for (int i = 0; i < 6; i++)
				{
					Assert.Equal(i + 1, stations[i].Position);
					if (i == 2)
					{
						Assert.Equal("Three", stations[i].Name);
						Assert.Equal("http://three.example/", stations[i].Url);
					}
					else
					{
						Assert.True(String.IsNullOrEmpty(stations[i].Name));
						Assert.True(String.IsNullOrEmpty(stations[i].Url));
					}
				}
			});
		}

		/// <summary>
		/// Runs the test with the config file missing and puts the former file back afterwards.
		/// </summary>
		private static void WithFileRestored(string fileName, Action test)
		{
			string path = TestRadio.ConfigFile(fileName);
			byte[] backup = File.Exists(path) ? File.ReadAllBytes(path) : null;
			try
			{
				File.Delete(path);
				test();
			}
			finally
			{
				if (backup != null)
					File.WriteAllBytes(path, backup);
				else
					File.Delete(path);
			}
		}
	}
}
