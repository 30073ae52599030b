using System;
using System.Windows.Forms;
using Webradio2.Fonts;

namespace Webradio2
{
	/// <summary>
	/// Asks for a favorite's name and URL; the caller reads GetName and GetUrl after OK.
	/// </summary>
	public partial class Favorites : Form
	{
		private readonly RadioFont radioFont = new RadioFont();

		public Favorites(string name, string url)
		{
			InitializeComponent();
			txtName.Text = name;
			txtUrl.Text = url;
		}

		private void Favorites_Load(object sender, EventArgs e)
		{
			this.Font = radioFont.GetMemFont(7);
		}

		public string GetName
		{
			get { return txtName.Text; }
		}

		public string GetUrl
		{
			get { return txtUrl.Text; }
		}
	}
}
