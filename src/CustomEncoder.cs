namespace Webradio2
{
	/// <summary>
	/// A command line encoder that reads a WAV stream on standard input; the output file path is
	/// appended to Arguments. OutputSampleData is the index of FormCustomEncoder's choice:
	/// 0 = 8 bit, 1 = 16 bit, 2 = 24 bit, anything else = the stream's own format.
	/// </summary>
	public class CustomEncoder
	{
		public string Name { get; set; }
		public string ExecutablePath { get; set; }
		public string Arguments { get; set; }
		public string FileExtension { get; set; }
		public int OutputSampleData { get; set; }
	}
}
