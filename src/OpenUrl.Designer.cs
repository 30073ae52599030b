namespace Webradio2 {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Webradio2.Fonts;
	
	public class OpenUrl : System.Windows.Forms.Form {
		readonly RadioFont radioFont = new RadioFont();
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		private System.Windows.Forms.Button buttOk;
		private System.Windows.Forms.Button buttCancel;
		private System.Windows.Forms.Label lblStationUrl;
		private System.Windows.Forms.RichTextBox txtStationUrl;
		
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenUrl));
			this.buttOk = new System.Windows.Forms.Button();
			this.buttCancel = new System.Windows.Forms.Button();
			this.lblStationUrl = new System.Windows.Forms.Label();
			this.txtStationUrl = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// buttOk
			// 
			this.buttOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttOk.Location = new System.Drawing.Point(146, 51);
			this.buttOk.Name = "buttOk";
			this.buttOk.Size = new System.Drawing.Size(64, 23);
			this.buttOk.TabIndex = 2;
			this.buttOk.Text = "Ok";
			this.buttOk.UseVisualStyleBackColor = true;
			// 
			// buttCancel
			// 
			this.buttCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttCancel.Location = new System.Drawing.Point(216, 51);
			this.buttCancel.Name = "buttCancel";
			this.buttCancel.Size = new System.Drawing.Size(64, 23);
			this.buttCancel.TabIndex = 3;
			this.buttCancel.Text = "Cancel";
			this.buttCancel.UseVisualStyleBackColor = true;
			// 
			// lblStationUrl
			// 
			this.lblStationUrl.AutoSize = true;
			this.lblStationUrl.Location = new System.Drawing.Point(12, 9);
			this.lblStationUrl.Name = "lblStationUrl";
			this.lblStationUrl.Size = new System.Drawing.Size(144, 13);
			this.lblStationUrl.TabIndex = 4;
			this.lblStationUrl.Text = "Enter URL of the radiostation";
			// 
			// txtStationUrl
			// 
			this.txtStationUrl.DetectUrls = false;
			this.txtStationUrl.HideSelection = false;
			this.txtStationUrl.Location = new System.Drawing.Point(15, 25);
			this.txtStationUrl.Name = "txtStationUrl";
			this.txtStationUrl.Size = new System.Drawing.Size(265, 22);
			this.txtStationUrl.TabIndex = 5;
			this.txtStationUrl.Text = "http://";
			this.txtStationUrl.WordWrap = false;
			this.txtStationUrl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtStationUrl_KeyUp);
			// 
			// OpenUrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 82);
			this.Controls.Add(this.txtStationUrl);
			this.Controls.Add(this.lblStationUrl);
			this.Controls.Add(this.buttCancel);
			this.Controls.Add(this.buttOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "OpenUrl";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Open Url";
			this.Load += new System.EventHandler(this.OpenUrl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		private System.ComponentModel.IContainer components = null;
		
		public OpenUrl() {
			InitializeComponent();
			txtStationUrl.SelectAll();
		}
		
		void OpenUrl_Load(object sender, EventArgs e) {
			SetFont();
			string clipboardTxt = Clipboard.GetText();
			if(clipboardTxt.StartsWith("http://"))
				txtStationUrl.Text = clipboardTxt;
			txtStationUrl.SelectAll();
		}
		
		void SetFont() {
			this.Font = radioFont.GetMemFont(7);
		}
		
		public string GetUrl {
			get { return txtStationUrl.Text; }
		}
		
		void txtStationUrl_KeyUp(object sender, KeyEventArgs e) {
			if(e.KeyCode == Keys.Return) {
				e.Handled = true;
				buttOk.PerformClick();
			}
		}
		
	}
}
