/*
 * Lets the user choose how radio recordings are encoded (Lame, OGG or a user-defined external
 * encoder) and where they are saved, and keeps these choices in an XML file. Construction fills
 * the option lists from the BASS encoder enums, reads the file, and then mirrors the loaded custom
 * encoders into their combo box. Clicking Ok writes every section back and tells the main form the
 * encoder name. The three encoder group boxes share one position, and the encoder combo decides
 * which one is in front. Callers read the results through the properties, which turn combo texts
 * into numbers or LAME enum values and give -1 or a default when nothing is selected.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using System.IO;
using Webradio2.Fonts;

using Un4seen.Bass.Misc;

namespace Webradio2
{
	/// <summary>
	/// Summary description for FormRecSettings.
	/// </summary>
	public partial class FormRecSettings : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private RadioFont radioFont = new RadioFont();
		/// <summary>
		/// The owning main form; buttOk_Click reports the chosen encoder name to it through
		/// SetEncoderLabel.
		/// </summary>
		private readonly MainForm refGUI;
		/// <summary>
		/// Settings file in the config subfolder of the startup directory; it is read once during
		/// construction and rewritten in full each time Ok is clicked.
		/// </summary>
		private readonly string recordConfig = Application.StartupPath + "\\config\\record.xml";

		/// <summary>
		/// Shared location for the Lame, OGG and custom group boxes; InitMyComponents stacks all
		/// three here, so only the one brought to front by the encoder selection is visible.
		/// </summary>
		private Point gbPos = new Point(12,106);

		/// <summary>
		/// CustomEncoder objects in the same order as the cbCustomEncoder items, so a combo index
		/// is also a list index; every add, edit and delete rebuilds the combo to keep them
		/// aligned.
		/// </summary>
		private ArrayList customEncoders = new ArrayList();
		/// <summary>
		/// Index restored from custom_encoder_index after the list is built; it stays 0 when the
		/// file has no such entry.
		/// </summary>
		private int selectedCustomEncoder = 0;

		/// <summary>
		/// Extension for recordings; it is set by the encoder selection, by the selected custom
		/// encoder, or by the stored outfile_ext value, whichever runs last.
		/// </summary>
		private string outfile_ext = ".mp3";
		/// <summary>
		/// Raw sample-data choice of the selected custom encoder; the starting value 3 maps to flag
		/// 0 in OutputSampleDataFlag.
		/// </summary>
		private int outputSampleData = 3;

		#region constructor and destructor
		public FormRecSettings(MainForm parent)
		{
			// InitializeComponent must run first, because InitMyComponents fills and selects the
			// controls it creates.
			InitializeComponent();
			InitMyComponents();

			refGUI = parent;
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region properties
		public CustomEncoder CustomEncoder
		{
			get
			{
				// Returns the entry selected in the list, which starts at the index of the settings
				// file. With none selected (-1), it returns null.
				if(cbCustomEncoder.SelectedIndex >= 0 && customEncoders.Count > cbCustomEncoder.SelectedIndex)
					return (CustomEncoder)customEncoders[cbCustomEncoder.SelectedIndex];
				else
					return null;
			}
		}
		public string RecordingFolder
		{
			get
			{
				// A separator is always appended, so callers can add a file name directly.
				return txtrecordFolder.Text + "\\";
			}
		}
		public string Encoder
		{
			get
			{
				return cbEncoder.Text;
			}
		}
		public string Outfile_ext
		{
			get
			{
				return outfile_ext;
			}
		}
		public int Lame_bitrate
		{
			get
			{
				try
				{
					// Items are integer strings from FillComboBoxes, so parsing fails when nothing
					// is selected and Text is empty, which gives -1.
					return int.Parse(cbLameBitrate.Text);
				}
				catch
				{
					return -1;
				}
			}
		}
		public EncoderLAME.LAMEMode Lame_mode
		{
			get
			{
				return GetLameMode();
			}
		}
		public EncoderLAME.LAMEQuality Lame_quality
		{
			get
			{
				return GetLameQuality();
			}
		}
		public int Ogg_bitrate
		{
			get
			{
				try
				{
					// As with Lame_bitrate, -1 means no bitrate is selected.
					return int.Parse(cbOggBitrate.Text);
				}
				catch
				{
					return -1;
				}
			}
		}
		public float Ogg_quality
		{
			get
			{
				try
				{
					return (float)nudOggQuality.Value;
				}
				catch
				{
					return -1;
				}
			}
		}
		public int OutputSampleDataFlag
		{
			get
			{
				// Maps the stored choice 0, 1 or 2 to flag 2, 4 or 6; any other value, including
				// the initial 3, gives 0. Example: a custom encoder saved with 1 yields 4.
				switch(outputSampleData)
				{
					case 0:
						return 2;

					case 1:
						return 4;

					case 2:
						return 6;

					default:
						return 0;
				}
			}
		}
		#endregion

		#region methods
		private EncoderLAME.LAMEMode GetLameMode()
		{
			// Combo texts come from the LAMEMode names in FillComboBoxes, so each case matches one
			// item; empty text (no selection) falls to Default.
			switch(cbLameMode.Text)
			{
				case "Default":
					return EncoderLAME.LAMEMode.Default;

				case "DualMono":
					return EncoderLAME.LAMEMode.DualMono;

				case "ForcedJointStereo":
					return EncoderLAME.LAMEMode.ForcedJointStereo;

				case "JointStereo":
					return EncoderLAME.LAMEMode.JointStereo;

				case "Mono":
					return EncoderLAME.LAMEMode.Mono;

				case "Stereo":
					return EncoderLAME.LAMEMode.Stereo;

				default:
					return EncoderLAME.LAMEMode.Default;
			}
		}
		private EncoderLAME.LAMEQuality GetLameQuality()
		{
			// Same mapping for the LAMEQuality names; with no selection the result is None.
			switch(cbLameQuality.Text)
			{
				case "None":
					return EncoderLAME.LAMEQuality.None;

				case "Q0":
					return EncoderLAME.LAMEQuality.Q0;

				case "Q1":
					return EncoderLAME.LAMEQuality.Q1;

				case "Q2":
					return EncoderLAME.LAMEQuality.Q2;

				case "Q3":
					return EncoderLAME.LAMEQuality.Q3;

				case "Q4":
					return EncoderLAME.LAMEQuality.Q4;

				case "Q5":
					return EncoderLAME.LAMEQuality.Q5;

				case "Q6":
					return EncoderLAME.LAMEQuality.Q6;

				case "Q7":
					return EncoderLAME.LAMEQuality.Q7;

				case "Q8":
					return EncoderLAME.LAMEQuality.Q8;

				case "Q9":
					return EncoderLAME.LAMEQuality.Q9;

				case "Quality":
					return EncoderLAME.LAMEQuality.Quality;

				case "Speed":
					return EncoderLAME.LAMEQuality.Speed;

				default:
					return EncoderLAME.LAMEQuality.None;
			}
		}
		public string GetLameTarget()
		{
			// Neither radio button is checked until a saved lame_target is read, so without a
			// settings file this reports "quality".
			if(rbBitrate.Checked)
				return "bitrate";
			else
				return "quality";
		}
		private void SetFont()
		{
			this.Font = radioFont.GetMemFont(8);
		}
		private void InitMyComponents()
		{
			SetFont();

			gbLame.Location = gbPos;
			gbOgg.Location = gbPos;
			gbCustom.Location = gbPos;

			// Order matters: the combos must be filled before ReadSettings restores saved indices
			// into them, and ReadSettings fills customEncoders before FillCustomEncoderList
			// mirrors it into the combo.
			FillComboBoxes();
			ReadSettings();
			FillCustomEncoderList();
			// FillCustomEncoderList has already selected entry 0; this applies the saved index
			// when it fits within the list.
			if(cbCustomEncoder.Items.Count > selectedCustomEncoder)
				cbCustomEncoder.SelectedIndex = selectedCustomEncoder;

			// With no stored folder (first run or missing file), this falls back to the recordings
			// subfolder of the startup directory.
			if(txtrecordFolder.Text.Equals(string.Empty))
				txtrecordFolder.Text = Application.StartupPath + "\\recordings\\";
		}
		private void cbCustomEncoder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Acts only while Custom is the active encoder; selecting an entry then overrides the
			// extension and sample-data choice with that entry's values.
			if(cbEncoder.Text.Equals("Custom"))
			{
				CustomEncoder customEncoder = (CustomEncoder)customEncoders[cbCustomEncoder.SelectedIndex];
				// The editor form is created only to get the display text for the sample-data
				// setting; it is never shown.
				FormCustomEncoder dlgNew = new FormCustomEncoder(customEncoder);

				outfile_ext = customEncoder.FileExtension;
				outputSampleData = customEncoder.OutputSampleData;
				lblOutputsampleData.Text = dlgNew.OutputSampleDataString;
			}
		}
		/// <summary>
		/// Brings the matching group box in front of the other two stacked ones and sets that
		/// encoder's extension; any other text, such as no selection, falls to the last branch,
		/// which selects index 1 ("OGG") and so raises this handler again.
		/// </summary>
		private void cbEncoder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// show selected encoder stuff
			if(cbEncoder.Text.Equals("Lame"))
			{
				gbLame.BringToFront();
				outfile_ext = ".mp3";
			}
			else if(cbEncoder.Text.Equals("OGG"))
			{
				gbOgg.BringToFront();
				outfile_ext = ".ogg";
			}
			else if(cbEncoder.Text.Equals("Custom"))
			{
				gbCustom.BringToFront();
				// With no custom entry selected, the extension stays empty until one is picked.
				if(cbCustomEncoder.SelectedIndex > -1)
					outfile_ext = ((CustomEncoder)customEncoders[cbCustomEncoder.SelectedIndex]).FileExtension;
				else
					outfile_ext = string.Empty;
			}
			else
				cbEncoder.SelectedIndex = 1;		
		}
		private void FillComboBoxes()
		{
			cbLameBitrate.Items.Clear();
			cbLameMode.Items.Clear();
			cbLameQuality.Items.Clear();

			cbOggBitrate.Items.Clear();
			// The quality of 4 is a fallback that ReadSettings overrides when an ogg_quality entry
			// exists.
			nudOggQuality.Value = 4;

			// fill encoder bitrate comboboxes:
			foreach (var en in Enum.GetValues(typeof(Un4seen.Bass.Misc.BaseEncoder.BITRATE)))
			{
				// Bitrate items are the numeric enum values as text; the saved lame_bitrate and
				// ogg_bitrate indices depend on this list keeping the same order.
				int val = (int)en;
				cbLameBitrate.Items.Add(val.ToString());
			}

			// fill lame mode combobox
			foreach (EncoderLAME.LAMEMode en in Enum.GetValues(typeof(EncoderLAME.LAMEMode)))
				cbLameMode.Items.Add(en.ToString());

			// fill lame quality combobox
			foreach (EncoderLAME.LAMEQuality en in Enum.GetValues(typeof(EncoderLAME.LAMEQuality)))
				cbLameQuality.Items.Add(en.ToString());

			// fill ogg bitrate combobox:
			foreach (var en in Enum.GetValues(typeof(Un4seen.Bass.Misc.BaseEncoder.BITRATE)))
			{
				int val = (int)en;
				cbOggBitrate.Items.Add(val.ToString());
			}
		}
		private void buttOk_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is OK, so the form closes after this handler; settings are
			// saved before the main form's label is updated.
			WriteSettings();
			refGUI.SetEncoderLabel(this.Encoder);
		}
		private void WriteSettings()
		{
			// A null encoding makes XmlTextWriter write UTF-8; the file is created or overwritten.
			XmlTextWriter textWriter = new XmlTextWriter(recordConfig, null);
			// Opens the document
			textWriter.Formatting = Formatting.Indented;
			textWriter.WriteStartDocument();
			textWriter.WriteStartElement("recording");
			
			// ------ starting encoder settings section ----
			textWriter.WriteStartElement("base");
			textWriter.WriteStartElement("recording_folder");
			textWriter.WriteString(txtrecordFolder.Text);
			textWriter.WriteEndElement();
			textWriter.WriteStartElement("encoder");
			// Stored as an index into the Lame, OGG and Custom items; 2 means Custom, which is why
			// the custom index is written only in that case.
			int itemp = cbEncoder.SelectedIndex;
			textWriter.WriteString(itemp.ToString());
			textWriter.WriteEndElement();
			// write selected custom index as well
			if(itemp == 2)
			{
				textWriter.WriteStartElement("custom_encoder_index");
				textWriter.WriteString(cbCustomEncoder.SelectedIndex.ToString());
				textWriter.WriteEndElement();
			}
			textWriter.WriteStartElement("outfile_ext");
			textWriter.WriteString(outfile_ext);
			textWriter.WriteEndElement();
			textWriter.WriteEndElement();

			// ------ starting lame settings section ----
			textWriter.WriteStartElement("lame");
			textWriter.WriteStartElement("lame_target");
			textWriter.WriteString(GetLameTarget());
			textWriter.WriteEndElement();
			textWriter.WriteStartElement("lame_bitrate");
			// Combo selections are saved as indices, not values; -1 is written when nothing is
			// selected.
			textWriter.WriteString(cbLameBitrate.SelectedIndex.ToString());
			textWriter.WriteEndElement();
			textWriter.WriteStartElement("lame_mode");
			textWriter.WriteString(cbLameMode.SelectedIndex.ToString());
			textWriter.WriteEndElement();
			textWriter.WriteStartElement("lame_quality");
			textWriter.WriteString(cbLameQuality.SelectedIndex.ToString());
			textWriter.WriteEndElement();
			textWriter.WriteEndElement();

			// ------ starting ogg settings section ----
			textWriter.WriteStartElement("ogg");
			textWriter.WriteStartElement("ogg_bitrate");
			textWriter.WriteString(cbOggBitrate.SelectedIndex.ToString());
			textWriter.WriteEndElement();
			textWriter.WriteStartElement("ogg_quality");
			// Written with the current culture, which Convert.ToDecimal in ReadSettings also uses.
			textWriter.WriteString(nudOggQuality.Value.ToString());
			textWriter.WriteEndElement();
			textWriter.WriteEndElement();


			// ------ custom encoder settings ---------------
			textWriter.WriteStartElement("custom_encoders");
			// Each entry becomes one custom_encoder element in list order, so the stored
			// custom_encoder_index still matches on reload.
			foreach(CustomEncoder customEncoder in customEncoders)
			{
				textWriter.WriteStartElement("custom_encoder");
				textWriter.WriteStartElement("name");
				textWriter.WriteString(customEncoder.Name);
				textWriter.WriteEndElement();

				textWriter.WriteStartElement("executable_path");
				textWriter.WriteString(customEncoder.ExecutablePath);
				textWriter.WriteEndElement();

				textWriter.WriteStartElement("arguments");
				textWriter.WriteString(customEncoder.Arguments);
				textWriter.WriteEndElement();

				textWriter.WriteStartElement("file_extension");
				textWriter.WriteString(customEncoder.FileExtension);
				textWriter.WriteEndElement();

				textWriter.WriteStartElement("custom_encoder_outputsampledata");
				textWriter.WriteString(customEncoder.OutputSampleData.ToString());
				textWriter.WriteEndElement();
		
				textWriter.WriteEndElement();
			}
			textWriter.WriteEndElement();


			textWriter.WriteEndDocument();
			// Close flushes the writer and releases the file.
			textWriter.Close();
		}
		private void ReadSettings()
		{
			// Without the file, all controls keep the defaults set by FillComboBoxes and the
			// designer.
			if(File.Exists(recordConfig))
			{
				XmlDocument doc = new XmlDocument();
				// A null resolver means no external DTDs or entities referenced by the file are
				// fetched during Load.
				doc.XmlResolver = null;
				doc.Load(recordConfig);

				// Only the first base element is used; child names are compared
				// case-insensitively.
				XmlNodeList mySearch = doc.GetElementsByTagName("base");

				if (mySearch.Count > 0)
				{
					foreach(XmlNode node in mySearch[0].ChildNodes)
					{
						switch(node.Name.ToLower())
						{
							case "encoder":
								try
								{
									// Setting SelectedIndex raises cbEncoder_SelectedIndexChanged,
									// which shows the group box and sets a default extension; the
									// outfile_ext element, which WriteSettings writes after
									// encoder, then overrides it.
									cbEncoder.SelectedIndex = Convert.ToInt32(node.InnerText);
								}
								catch
								{
									// Unparsable text selects Lame.
									cbEncoder.SelectedIndex = 0;
								}
								break;

							case "outfile_ext":
								outfile_ext = node.InnerText;
								break;
							case "custom_encoder_index":
								try
								{
									// This only stores the index; InitMyComponents applies it
									// after the custom list is built.
									selectedCustomEncoder = Convert.ToInt32(node.InnerText);
								}
								catch
								{
									selectedCustomEncoder = -1;
								}
								break;
							case "recording_folder":
								txtrecordFolder.Text = node.InnerText;
								break;
						}
					}
				}

				mySearch = doc.GetElementsByTagName("lame");

				if (mySearch.Count > 0)
				{
					foreach(XmlNode node in mySearch[0].ChildNodes)
					{
						switch(node.Name.ToLower())
						{
							case "lame_bitrate":
								cbLameBitrate.SelectedIndex = Convert.ToInt32(node.InnerText);
								break;

							case "lame_target":
								switch(node.InnerText)
								{
									case "bitrate":
										rbBitrate.Checked = true;
										break;

									case "quality":
										rbQuality.Checked = true;
										break;

									// Unknown target text falls back to bitrate mode; checking a
									// radio button fires rbBitrate_CheckedChanged, which enables
									// the matching combo.
									default:
										rbBitrate.Checked = true;
										break;
								}
								break;

							case "lame_mode":
								cbLameMode.SelectedIndex = Convert.ToInt32(node.InnerText);
								break;

							case "lame_quality":
								cbLameQuality.SelectedIndex = Convert.ToInt32(node.InnerText);
								break;
						}
					}
				}

				mySearch = doc.GetElementsByTagName("ogg");

				if (mySearch.Count > 0)
				{
					foreach(XmlNode node in mySearch[0].ChildNodes)
					{
						switch(node.Name.ToLower())
						{
							case "ogg_bitrate":
								cbOggBitrate.SelectedIndex = Convert.ToInt32(node.InnerText);
								break;

							case "ogg_quality":
								nudOggQuality.Value = Convert.ToDecimal(node.InnerText);
								break;
						}
					}
				}

				// Matching elements are collected from anywhere in the document, in order; each
				// becomes one CustomEncoder appended to customEncoders, and missing child elements
				// keep the values of a new CustomEncoder.
				mySearch = doc.GetElementsByTagName("custom_encoder");

				if (mySearch.Count > 0)
				{
					foreach(XmlNode customNode in mySearch)
					{
						CustomEncoder customEncoder = new CustomEncoder();
						foreach(XmlNode node in customNode.ChildNodes)
						{
							switch(node.Name.ToLower())
							{
								case "name":
									customEncoder.Name = node.InnerText;
									break;
								case "executable_path":
									customEncoder.ExecutablePath = node.InnerText;
									break;
								case "arguments":
									customEncoder.Arguments = node.InnerText;
									break;
								case "file_extension":
									customEncoder.FileExtension = node.InnerText;
									break;

								case "custom_encoder_outputsampledata":
									try
									{
										customEncoder.OutputSampleData = Convert.ToInt32(node.InnerText);
									}
									catch
									{
										// A non-numeric value becomes 2, which
										// OutputSampleDataFlag maps to flag 6.
										customEncoder.OutputSampleData = 2;
									}
									break;
							}
						}
						customEncoders.Add(customEncoder);
					}
				}
			}
		}
		/// <summary>
		/// Wired only to rbBitrate, but checking either radio button in the group box unchecks the
		/// other, so this runs on every switch and enables only the combo for the active target.
		/// </summary>
		private void rbBitrate_CheckedChanged(object sender, System.EventArgs e)
		{
			cbLameBitrate.Enabled = rbBitrate.Checked;
			cbLameQuality.Enabled = rbQuality.Checked;
		}
		private void buttAddCustom_Click(object sender, System.EventArgs e)
		{
			FormCustomEncoder dlgNew = new FormCustomEncoder();
			if(DialogResult.OK == dlgNew.ShowDialog())
			{
				// The entry is appended at the end, so after the rebuild (which selects 0) the
				// last item is selected to show it.
				customEncoders.Add(dlgNew.CustomEncoder);
				FillCustomEncoderList();
				cbCustomEncoder.SelectedIndex = cbCustomEncoder.Items.Count - 1;
			}
		}
		private void buttEditCustom_Click(object sender, System.EventArgs e)
		{
			if(cbCustomEncoder.SelectedIndex > -1)
			{
				CustomEncoder customEncoder = (CustomEncoder)customEncoders[cbCustomEncoder.SelectedIndex];
				FormCustomEncoder dlgEdit = new FormCustomEncoder(customEncoder);
				if(DialogResult.OK == dlgEdit.ShowDialog())
				{
					int i = cbCustomEncoder.SelectedIndex;
					// Replaces the entry at the same index to keep list and combo order aligned;
					// the rebuild resets the selection to 0, so i is selected again.
					customEncoders.RemoveAt(i);
					customEncoders.Insert(i,dlgEdit.CustomEncoder);
					FillCustomEncoderList();
					cbCustomEncoder.SelectedIndex = i;
				}
			}
		}
		private void buttDeleteCustom_Click(object sender, System.EventArgs e)
		{
			if(cbCustomEncoder.SelectedIndex > -1)
			{
				int i = cbCustomEncoder.SelectedIndex;
				customEncoders.RemoveAt(i);
				// The rebuild selects the first remaining entry, or none when the list becomes
				// empty.
				FillCustomEncoderList();
			}
		}
		private void FillCustomEncoderList()
		{
			// Rebuilds the combo from customEncoders; setting SelectedIndex raises
			// cbCustomEncoder_SelectedIndexChanged, which updates the extension and sample data
			// when Custom is active.
			cbCustomEncoder.Items.Clear();
			foreach(CustomEncoder c in customEncoders)
			{
				cbCustomEncoder.Items.Add(c.Name);
			}
			if(cbCustomEncoder.Items.Count > 0)
				cbCustomEncoder.SelectedIndex = 0;
		}
		private void buttRecordFolder_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dlgSave = new FolderBrowserDialog();

			// Browsing starts at the current folder; the text box is read-only, so this dialog is
			// the only way to change the folder from the form.
			dlgSave.SelectedPath = txtrecordFolder.Text;
			if(DialogResult.OK == dlgSave.ShowDialog())
			{
				txtrecordFolder.Text = dlgSave.SelectedPath;
			}
		}
		#endregion
	}
}
