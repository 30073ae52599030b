using System;
using System.Windows.Forms;
using Webradio2.Fonts;

namespace Webradio2
{
	/// <summary>
	/// Shows the program's name and version, e.g. "Webradio2 v.2.0.0.0".
	/// </summary>
	public partial class AboutBox : Form
	{
		private readonly RadioFont radioFont = new RadioFont();

		public AboutBox(string appText)
		{
			InitializeComponent();
			lblAppText.Text = appText;
		}

		private void AboutBox_Load(object sender, EventArgs e)
		{
			this.Font = radioFont.GetMemFont(8);
		}
	}
}
