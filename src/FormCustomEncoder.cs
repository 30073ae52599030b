using System;
using System.Windows.Forms;
using Webradio2.Fonts;

namespace Webradio2
{
	/// <summary>
	/// Adds or edits a command line encoder. The index of the "Output sample data" choice is
	/// CustomEncoder.OutputSampleData: 0 = 8 bit, 1 = 16 bit, 2 = 24 bit, 3 = the stream's own.
	/// </summary>
	public partial class FormCustomEncoder : Form
	{
		private readonly RadioFont radioFont = new RadioFont();

		/// <summary>
		/// An empty encoder with 16 bit output and the extension ".mp3".
		/// </summary>
		public FormCustomEncoder()
			: this(new CustomEncoder() { FileExtension = ".mp3", OutputSampleData = 1 })
		{
		}

		public FormCustomEncoder(CustomEncoder customEncoder)
		{
			InitializeComponent();
			txtName.Text = customEncoder.Name;
			txtExecutablePath.Text = customEncoder.ExecutablePath;
			txtArguments.Text = customEncoder.Arguments;
			txtFileExtension.Text = customEncoder.FileExtension;
			// FormRecSettings treats any value other than 0, 1 and 2 as the stream's own format.
			if (customEncoder.OutputSampleData >= 0 && customEncoder.OutputSampleData <= 2)
				cbOutputSampleData.SelectedIndex = customEncoder.OutputSampleData;
			else
				cbOutputSampleData.SelectedIndex = 3;
		}

		/// <summary>
		/// A new CustomEncoder from the fields.
		/// </summary>
		public CustomEncoder CustomEncoder
		{
			get
			{
				return new CustomEncoder()
				{
					Name = txtName.Text,
					ExecutablePath = txtExecutablePath.Text,
					Arguments = txtArguments.Text,
					FileExtension = txtFileExtension.Text,
					OutputSampleData = cbOutputSampleData.SelectedIndex
				};
			}
		}

		/// <summary>
		/// The text of the chosen output sample data, e.g. "16 bit". Works without showing the
		/// dialog.
		/// </summary>
		public string OutputSampleDataString
		{
			get { return cbOutputSampleData.SelectedItem.ToString(); }
		}

		private void FormCustomEncoder_Load(object sender, EventArgs e)
		{
			// The font is set on Load, not in the constructor, because FormRecSettings creates
			// this form without showing it to read OutputSampleDataString.
			this.Font = radioFont.GetMemFont(7);
		}
	}
}
