namespace Webradio2 {
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.IO;
	using Un4seen.Bass;
	using Webradio2.Fonts;
	using Webradio2.Equalizer;
	
	public class Recordings : System.Windows.Forms.Form {
		
		private System.Windows.Forms.Button buttStop;
		private System.Windows.Forms.Button buttPause;
		private System.Windows.Forms.Button buttPlay;
		private System.Windows.Forms.Panel pnlPlaybackControls;
		private System.Windows.Forms.ListView lvFiles;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ContextMenuStrip mnuRecordings;
		private System.Windows.Forms.ToolStripMenuItem mnuItemRename;
		private System.Windows.Forms.ToolStripMenuItem mnuItemDelete;
		private System.Windows.Forms.ToolStripMenuItem mnuOpen;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.PictureBox pbVolume;
		private EQSlider tbVolume;
		
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Recordings));
			this.pnlPlaybackControls = new System.Windows.Forms.Panel();
			this.buttPlay = new System.Windows.Forms.Button();
			this.buttStop = new System.Windows.Forms.Button();
			this.buttPause = new System.Windows.Forms.Button();
			this.lvFiles = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.mnuRecordings = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuItemRename = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.pbVolume = new System.Windows.Forms.PictureBox();
			this.tbVolume = new EQSlider();
			this.pnlPlaybackControls.SuspendLayout();
			this.mnuRecordings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbVolume)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlPlaybackControls
			// 
			this.pnlPlaybackControls.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.pnlPlaybackControls.Controls.Add(this.buttPlay);
			this.pnlPlaybackControls.Controls.Add(this.buttStop);
			this.pnlPlaybackControls.Controls.Add(this.buttPause);
			this.pnlPlaybackControls.Location = new System.Drawing.Point(12, 179);
			this.pnlPlaybackControls.Name = "pnlPlaybackControls";
			this.pnlPlaybackControls.Size = new System.Drawing.Size(99, 39);
			this.pnlPlaybackControls.TabIndex = 20;
			// 
			// buttPlay
			// 
			this.buttPlay.BackColor = System.Drawing.SystemColors.Control;
			this.buttPlay.ForeColor = System.Drawing.Color.Black;
			this.buttPlay.Image = global::Webradio2.Properties.Resources.gtk_media_play_ltr;
			this.buttPlay.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.buttPlay.Location = new System.Drawing.Point(0, 3);
			this.buttPlay.Name = "buttPlay";
			this.buttPlay.Size = new System.Drawing.Size(30, 30);
			this.buttPlay.TabIndex = 17;
			this.buttPlay.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttPlay.UseVisualStyleBackColor = false;
			this.buttPlay.Click += new System.EventHandler(this.buttPlay_Click);
			// 
			// buttStop
			// 
			this.buttStop.BackColor = System.Drawing.SystemColors.Control;
			this.buttStop.ForeColor = System.Drawing.Color.Black;
			this.buttStop.Image = global::Webradio2.Properties.Resources.media_playback_stop;
			this.buttStop.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.buttStop.Location = new System.Drawing.Point(62, 3);
			this.buttStop.Name = "buttStop";
			this.buttStop.Size = new System.Drawing.Size(30, 30);
			this.buttStop.TabIndex = 19;
			this.buttStop.UseVisualStyleBackColor = true;
			this.buttStop.Click += new System.EventHandler(this.buttStop_Click);
			// 
			// buttPause
			// 
			this.buttPause.BackColor = System.Drawing.SystemColors.Control;
			this.buttPause.ForeColor = System.Drawing.Color.Black;
			this.buttPause.Image = global::Webradio2.Properties.Resources.player_pause;
			this.buttPause.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.buttPause.Location = new System.Drawing.Point(31, 3);
			this.buttPause.Name = "buttPause";
			this.buttPause.Size = new System.Drawing.Size(30, 30);
			this.buttPause.TabIndex = 18;
			this.buttPause.UseVisualStyleBackColor = true;
			this.buttPause.Click += new System.EventHandler(this.buttPause_Click);
			// 
			// lvFiles
			// 
			this.lvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.columnHeader1,
									this.columnHeader2});
			this.lvFiles.ContextMenuStrip = this.mnuRecordings;
			this.lvFiles.FullRowSelect = true;
			this.lvFiles.HideSelection = false;
			this.lvFiles.LabelEdit = true;
			this.lvFiles.Location = new System.Drawing.Point(12, 12);
			this.lvFiles.Name = "lvFiles";
			this.lvFiles.Size = new System.Drawing.Size(321, 164);
			this.lvFiles.TabIndex = 20;
			this.lvFiles.UseCompatibleStateImageBehavior = false;
			this.lvFiles.View = System.Windows.Forms.View.Details;
			this.lvFiles.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvFiles_AfterLabelEdit);
			this.lvFiles.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvFiles_KeyUp);
			this.lvFiles.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvFiles_BeforeLabelEdit);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Filename";
			this.columnHeader1.Width = 250;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Size";
			// 
			// mnuRecordings
			// 
			this.mnuRecordings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.mnuItemRename,
									this.mnuOpen,
									this.toolStripSeparator1,
									this.mnuItemDelete});
			this.mnuRecordings.Name = "mnuRecordings";
			this.mnuRecordings.Size = new System.Drawing.Size(125, 76);
			// 
			// mnuItemRename
			// 
			this.mnuItemRename.Name = "mnuItemRename";
			this.mnuItemRename.Size = new System.Drawing.Size(124, 22);
			this.mnuItemRename.Text = "Rename";
			this.mnuItemRename.ToolTipText = "Rename file";
			this.mnuItemRename.Click += new System.EventHandler(this.mnuItemRename_Click);
			// 
			// mnuOpen
			// 
			this.mnuOpen.Name = "mnuOpen";
			this.mnuOpen.Size = new System.Drawing.Size(124, 22);
			this.mnuOpen.Text = "Open";
			this.mnuOpen.ToolTipText = "Open with default application";
			this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(121, 6);
			// 
			// mnuItemDelete
			// 
			this.mnuItemDelete.Name = "mnuItemDelete";
			this.mnuItemDelete.Size = new System.Drawing.Size(124, 22);
			this.mnuItemDelete.Text = "Delete";
			this.mnuItemDelete.ToolTipText = "Delete file";
			this.mnuItemDelete.Click += new System.EventHandler(this.mnuItemDelete_Click);
			// 
			// pbVolume
			// 
			this.pbVolume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pbVolume.Image = global::Webradio2.Properties.Resources.audio_volume_medium;
			this.pbVolume.Location = new System.Drawing.Point(340, 14);
			this.pbVolume.Name = "pbVolume";
			this.pbVolume.Size = new System.Drawing.Size(22, 22);
			this.pbVolume.TabIndex = 40;
			this.pbVolume.TabStop = false;
			this.pbVolume.Click += new System.EventHandler(this.pbVolume_Click);
			// 
			// tbVolume
			// 
			this.tbVolume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbVolume.BarWidth = 8;
			this.tbVolume.Location = new System.Drawing.Point(339, 38);
			this.tbVolume.Name = "tbVolume";
			this.tbVolume.ShowProgress = false;
			this.tbVolume.Size = new System.Drawing.Size(20, 138);
			this.tbVolume.TabIndex = 41;
			this.tbVolume.ValueChanged += new System.EventHandler(this.tbVolume_ValueChanged);
			// 
			// Recordings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(371, 220);
			this.Controls.Add(this.lvFiles);
			this.Controls.Add(this.pbVolume);
			this.Controls.Add(this.pnlPlaybackControls);
			this.Controls.Add(this.tbVolume);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Recordings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "My Recordings";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Recordings_FormClosing);
			this.Load += new System.EventHandler(this.Recordings_Load);
			this.pnlPlaybackControls.ResumeLayout(false);
			this.mnuRecordings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbVolume)).EndInit();
			this.ResumeLayout(false);
		}
		private System.ComponentModel.IContainer components = null;
		
		private readonly string recDir = Application.StartupPath + "\\recordings\\";
		private int bassStream = 0;
		private string bassFile = string.Empty;
		private bool paused = false;
		
		private bool isMuted = false;
		private int currVolume = 50;
		private System.Collections.ArrayList files;
		
		public Recordings(string recDir) {
			InitializeComponent();
			this.recDir = recDir;
		}
		
		void Recordings_Load(object sender, EventArgs e) {
			tbVolume.Value = currVolume;
			LoadFiles();
		}

		void LoadFiles() {
			files = new System.Collections.ArrayList();
			lvFiles.Items.Clear();
			
			GetFiles(recDir);
			foreach(string file in files) {
				lvFiles.Items.Add(new ListViewItem(new string[] { new FileInfo(file).Name, (new FileInfo(file).Length / 1024).ToString() + " KB" }));
			}
			if(files.Count > 0)
				lvFiles.Items[0].Selected = true;
			pnlPlaybackControls.Enabled = files.Count > 0;
		}
		
		void GetFiles(string path) {
			try {
				string[] dirs = Directory.GetFiles(path);
				string file, extension;
				for(int i=0;i<dirs.Length;i++) {
					file = dirs[i];
					extension = new FileInfo(file).Extension;
					if(extension.ToLower().Equals(".mp3") || extension.ToLower().Equals(".ogg"))
						files.Add(file);
				}
				dirs = Directory.GetDirectories(path);
				for(int i=0;i<dirs.Length;i++) {
					GetFiles(dirs[i]);
				}
			} catch { }
		}
		
		void buttPlay_Click(object sender, EventArgs e) {
			if(lvFiles.SelectedItems.Count > 0) {
				// Play resumes a paused file only while it is still the one selected.
				if(!paused || !files[lvFiles.SelectedItems[0].Index].Equals(bassFile)) StopBass();
				string soundFile = files[lvFiles.SelectedItems[0].Index].ToString();
				PlayBass(soundFile);
			}
		}

		void buttPause_Click(object sender, EventArgs e) {
			Bass.BASS_ChannelPause(bassStream);
			paused = true;
		}
		
		void buttStop_Click(object sender, EventArgs e) {
			StopBass();
		}
		
		void StopBass() {
			Bass.BASS_StreamFree(bassStream);
			bassStream = 0;
		}
		
		void PlayBass(string filename) {
			if(bassStream == 0) {
				bassStream = Bass.BASS_StreamCreateFile(filename, 0,0, BASSStream.BASS_SAMPLE_SOFTWARE | BASSStream.BASS_SAMPLE_FLOAT);
				bassFile = filename;
			}
			if(bassStream != 0) {
				Bass.BASS_ChannelSetAttributes(bassStream, -1, isMuted ? 0 : currVolume, -101);
				Bass.BASS_ChannelPlay(bassStream, false);
			}
			paused = false;
		}
		
		void DeleteFile() {
			string file = files[lvFiles.SelectedItems[0].Index].ToString();
			string txt = "Are you sure you want to delete file \r\n'"+new FileInfo(file).Name+"'?";
			string cap = "Confirm File Deletion";
			try {
				if(DialogResult.Yes == MessageBox.Show(txt, cap, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)) {
					StopBass();
					File.Delete(file);
					LoadFiles();
				}
			} catch(Exception exc) {
				MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);	
			}
		}

		void Recordings_FormClosing(object sender, FormClosingEventArgs e) {
			Bass.BASS_ChannelStop(bassStream);
			Bass.BASS_StreamFree(bassStream);
		}
		
		void lvFiles_AfterLabelEdit(object sender, LabelEditEventArgs e) {
			if(e.Label != null && e.Label != string.Empty)
			if(lvFiles.SelectedItems.Count > 0) {
				StopBass();
				string oldFile = string.Empty;
				string newFile = string.Empty;
				try {
					oldFile = files[lvFiles.SelectedItems[0].Index].ToString();
					newFile = new FileInfo(oldFile).DirectoryName+"\\"+e.Label;
					if(!File.Exists(newFile)) {
						File.Copy(oldFile, newFile);
						if(File.Exists(oldFile) && File.Exists(newFile))
							File.Delete(oldFile);
						LoadFiles();
						// The rebuilt list already shows the new name; the edit is cancelled so the
						// label is not written onto the item that now stands at its index.
						e.CancelEdit = true;
					}
					else {
						e.CancelEdit = true;
						MessageBox.Show("A file with that name already exists", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				} catch(Exception exc) {
					MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					try {
						if(File.Exists(oldFile) && File.Exists(newFile))
							File.Delete(newFile);
					} catch { }
					LoadFiles();
					e.CancelEdit = true;
				}
			}
		}

		void lvFiles_KeyUp(object sender, KeyEventArgs e) {
			if(lvFiles.SelectedItems.Count > 0) {
				switch(e.KeyCode) {
					case Keys.Delete: DeleteFile();
						break;
					case Keys.F2:
						lvFiles.SelectedItems[0].BeginEdit();
						break;
				}
			}
		}

		void mnuItemRename_Click(object sender, EventArgs e) {
			if(lvFiles.SelectedItems.Count > 0) {
				lvFiles.SelectedItems[0].BeginEdit();
			}
		}
		
		void mnuItemDelete_Click(object sender, EventArgs e) {
			if(lvFiles.SelectedItems.Count > 0)
				DeleteFile();
		}
		
		void mnuOpen_Click(object sender, EventArgs e) {
			if(lvFiles.SelectedItems.Count > 0)
				// Mono's Process.Start tries to run the file instead of opening it.
				if(Type.GetType("Mono.Runtime") != null)
					System.Diagnostics.Process.Start("xdg-open", "\"" + files[lvFiles.SelectedItems[0].Index].ToString().Replace('\\', '/') + "\"");
				else
					System.Diagnostics.Process.Start(files[lvFiles.SelectedItems[0].Index].ToString());
		}

		void lvFiles_BeforeLabelEdit(object sender, LabelEditEventArgs e) {
			
		}

		void pbVolume_Click(object sender, EventArgs e) {
			ToggleMute();
		}

		void ToggleMute() {
			if(!isMuted) {
				Bass.BASS_ChannelSetAttributes(bassStream, -1, 0, -101);
				isMuted = true;
			}
			else {
				isMuted = false;
			}
			if(isMuted) {
				tbVolume.Enabled = false;
				pbVolume.Image = Webradio2.Properties.Resources.audio_volume_muted;
			}
			else {
				tbVolume.Enabled = true;
				pbVolume.Image = SetVolume(tbVolume.Value);
			}
		}

		Bitmap SetVolume(int volume) {
			if(!isMuted) {
				currVolume = volume;
				Bass.BASS_ChannelSetAttributes(bassStream, -1, currVolume, -101);
				if(currVolume == 0)
					return Webradio2.Properties.Resources.audio_volume_muted;
				else if(currVolume < 25)
					return Webradio2.Properties.Resources.audio_volume_low;
				else if(currVolume < 75)
					return Webradio2.Properties.Resources.audio_volume_medium;
				else if(currVolume < 101)
					return Webradio2.Properties.Resources.audio_volume_high;
				else
					return Webradio2.Properties.Resources.audio_volume_medium;
			}
			else {
				Bass.BASS_ChannelSetAttributes(bassStream, -1, 0, -101);
				return Webradio2.Properties.Resources.audio_volume_muted;
			}
		}
		
		void tbVolume_ValueChanged(object sender, EventArgs e) {
			pbVolume.Image = SetVolume(tbVolume.Value);
		}		
	}
}
