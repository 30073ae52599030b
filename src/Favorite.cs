namespace Webradio2
{
	/// <summary>
	/// One entry of favorites.xml.
	/// </summary>
	public class Favorite
	{
		public string Name { get; set; }
		public string Url { get; set; }
	}
}
