namespace Webradio2
{
	/// <summary>
	/// One preset slot of stations.xml. Position is the slot number 1 to 6 and picks the
	/// button "buttStation" + Position.
	/// </summary>
	public class Station
	{
		public int Position { get; set; }
		public string Name { get; set; }
		public string Url { get; set; }
	}
}
