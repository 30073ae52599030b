namespace Webradio2
{
	partial class AboutBox
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblAppText = new System.Windows.Forms.Label();
			this.buttOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAppText
			// 
			this.lblAppText.Location = new System.Drawing.Point(12, 9);
			this.lblAppText.Name = "lblAppText";
			this.lblAppText.Size = new System.Drawing.Size(236, 40);
			this.lblAppText.TabIndex = 0;
			this.lblAppText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttOk
			// 
			this.buttOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttOk.Location = new System.Drawing.Point(98, 56);
			this.buttOk.Name = "buttOk";
			this.buttOk.Size = new System.Drawing.Size(64, 23);
			this.buttOk.TabIndex = 1;
			this.buttOk.Text = "Ok";
			this.buttOk.UseVisualStyleBackColor = true;
			// 
			// AboutBox
			// 
			this.AcceptButton = this.buttOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttOk;
			this.ClientSize = new System.Drawing.Size(260, 89);
			this.Controls.Add(this.buttOk);
			this.Controls.Add(this.lblAppText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AboutBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.Load += new System.EventHandler(this.AboutBox_Load);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label lblAppText;
		private System.Windows.Forms.Button buttOk;
	}
}
