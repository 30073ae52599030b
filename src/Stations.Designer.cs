namespace Webradio2
{
	partial class Stations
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
			this.lblName = new System.Windows.Forms.Label();
			this.lblUrl = new System.Windows.Forms.Label();
			this.lblStation1 = new System.Windows.Forms.Label();
			this.txtName1 = new System.Windows.Forms.TextBox();
			this.txtUrl1 = new System.Windows.Forms.TextBox();
			this.lblStation2 = new System.Windows.Forms.Label();
			this.txtName2 = new System.Windows.Forms.TextBox();
			this.txtUrl2 = new System.Windows.Forms.TextBox();
			this.lblStation3 = new System.Windows.Forms.Label();
			this.txtName3 = new System.Windows.Forms.TextBox();
			this.txtUrl3 = new System.Windows.Forms.TextBox();
			this.lblStation4 = new System.Windows.Forms.Label();
			this.txtName4 = new System.Windows.Forms.TextBox();
			this.txtUrl4 = new System.Windows.Forms.TextBox();
			this.lblStation5 = new System.Windows.Forms.Label();
			this.txtName5 = new System.Windows.Forms.TextBox();
			this.txtUrl5 = new System.Windows.Forms.TextBox();
			this.lblStation6 = new System.Windows.Forms.Label();
			this.txtName6 = new System.Windows.Forms.TextBox();
			this.txtUrl6 = new System.Windows.Forms.TextBox();
			this.buttOk = new System.Windows.Forms.Button();
			this.buttCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(30, 9);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(35, 13);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Name";
			// 
			// lblUrl
			// 
			this.lblUrl.AutoSize = true;
			this.lblUrl.Location = new System.Drawing.Point(166, 9);
			this.lblUrl.Name = "lblUrl";
			this.lblUrl.Size = new System.Drawing.Size(29, 13);
			this.lblUrl.TabIndex = 1;
			this.lblUrl.Text = "URL";
			// 
			// lblStation1
			// 
			this.lblStation1.AutoSize = true;
			this.lblStation1.Location = new System.Drawing.Point(12, 28);
			this.lblStation1.Name = "lblStation1";
			this.lblStation1.Size = new System.Drawing.Size(13, 13);
			this.lblStation1.TabIndex = 2;
			this.lblStation1.Text = "1";
			// 
			// txtName1
			// 
			this.txtName1.Location = new System.Drawing.Point(30, 25);
			this.txtName1.Name = "txtName1";
			this.txtName1.Size = new System.Drawing.Size(130, 20);
			this.txtName1.TabIndex = 3;
			// 
			// txtUrl1
			// 
			this.txtUrl1.Location = new System.Drawing.Point(166, 25);
			this.txtUrl1.Name = "txtUrl1";
			this.txtUrl1.Size = new System.Drawing.Size(222, 20);
			this.txtUrl1.TabIndex = 4;
			// 
			// lblStation2
			// 
			this.lblStation2.AutoSize = true;
			this.lblStation2.Location = new System.Drawing.Point(12, 54);
			this.lblStation2.Name = "lblStation2";
			this.lblStation2.Size = new System.Drawing.Size(13, 13);
			this.lblStation2.TabIndex = 5;
			this.lblStation2.Text = "2";
			// 
			// txtName2
			// 
			this.txtName2.Location = new System.Drawing.Point(30, 51);
			this.txtName2.Name = "txtName2";
			this.txtName2.Size = new System.Drawing.Size(130, 20);
			this.txtName2.TabIndex = 6;
			// 
			// txtUrl2
			// 
			this.txtUrl2.Location = new System.Drawing.Point(166, 51);
			this.txtUrl2.Name = "txtUrl2";
			this.txtUrl2.Size = new System.Drawing.Size(222, 20);
			this.txtUrl2.TabIndex = 7;
			// 
			// lblStation3
			// 
			this.lblStation3.AutoSize = true;
			this.lblStation3.Location = new System.Drawing.Point(12, 80);
			this.lblStation3.Name = "lblStation3";
			this.lblStation3.Size = new System.Drawing.Size(13, 13);
			this.lblStation3.TabIndex = 8;
			this.lblStation3.Text = "3";
			// 
			// txtName3
			// 
			this.txtName3.Location = new System.Drawing.Point(30, 77);
			this.txtName3.Name = "txtName3";
			this.txtName3.Size = new System.Drawing.Size(130, 20);
			this.txtName3.TabIndex = 9;
			// 
			// txtUrl3
			// 
			this.txtUrl3.Location = new System.Drawing.Point(166, 77);
			this.txtUrl3.Name = "txtUrl3";
			this.txtUrl3.Size = new System.Drawing.Size(222, 20);
			this.txtUrl3.TabIndex = 10;
			// 
			// lblStation4
			// 
			this.lblStation4.AutoSize = true;
			this.lblStation4.Location = new System.Drawing.Point(12, 106);
			this.lblStation4.Name = "lblStation4";
			this.lblStation4.Size = new System.Drawing.Size(13, 13);
			this.lblStation4.TabIndex = 11;
			this.lblStation4.Text = "4";
			// 
			// txtName4
			// 
			this.txtName4.Location = new System.Drawing.Point(30, 103);
			this.txtName4.Name = "txtName4";
			this.txtName4.Size = new System.Drawing.Size(130, 20);
			this.txtName4.TabIndex = 12;
			// 
			// txtUrl4
			// 
			this.txtUrl4.Location = new System.Drawing.Point(166, 103);
			this.txtUrl4.Name = "txtUrl4";
			this.txtUrl4.Size = new System.Drawing.Size(222, 20);
			this.txtUrl4.TabIndex = 13;
			// 
			// lblStation5
			// 
			this.lblStation5.AutoSize = true;
			this.lblStation5.Location = new System.Drawing.Point(12, 132);
			this.lblStation5.Name = "lblStation5";
			this.lblStation5.Size = new System.Drawing.Size(13, 13);
			this.lblStation5.TabIndex = 14;
			this.lblStation5.Text = "5";
			// 
			// txtName5
			// 
			this.txtName5.Location = new System.Drawing.Point(30, 129);
			this.txtName5.Name = "txtName5";
			this.txtName5.Size = new System.Drawing.Size(130, 20);
			this.txtName5.TabIndex = 15;
			// 
			// txtUrl5
			// 
			this.txtUrl5.Location = new System.Drawing.Point(166, 129);
			this.txtUrl5.Name = "txtUrl5";
			this.txtUrl5.Size = new System.Drawing.Size(222, 20);
			this.txtUrl5.TabIndex = 16;
			// 
			// lblStation6
			// 
			this.lblStation6.AutoSize = true;
			this.lblStation6.Location = new System.Drawing.Point(12, 158);
			this.lblStation6.Name = "lblStation6";
			this.lblStation6.Size = new System.Drawing.Size(13, 13);
			this.lblStation6.TabIndex = 17;
			this.lblStation6.Text = "6";
			// 
			// txtName6
			// 
			this.txtName6.Location = new System.Drawing.Point(30, 155);
			this.txtName6.Name = "txtName6";
			this.txtName6.Size = new System.Drawing.Size(130, 20);
			this.txtName6.TabIndex = 18;
			// 
			// txtUrl6
			// 
			this.txtUrl6.Location = new System.Drawing.Point(166, 155);
			this.txtUrl6.Name = "txtUrl6";
			this.txtUrl6.Size = new System.Drawing.Size(222, 20);
			this.txtUrl6.TabIndex = 19;
			// 
			// buttOk
			// 
			this.buttOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttOk.Location = new System.Drawing.Point(254, 183);
			this.buttOk.Name = "buttOk";
			this.buttOk.Size = new System.Drawing.Size(64, 23);
			this.buttOk.TabIndex = 20;
			this.buttOk.Text = "Ok";
			this.buttOk.UseVisualStyleBackColor = true;
			this.buttOk.Click += new System.EventHandler(this.buttOk_Click);
			// 
			// buttCancel
			// 
			this.buttCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttCancel.Location = new System.Drawing.Point(324, 183);
			this.buttCancel.Name = "buttCancel";
			this.buttCancel.Size = new System.Drawing.Size(64, 23);
			this.buttCancel.TabIndex = 21;
			this.buttCancel.Text = "Cancel";
			this.buttCancel.UseVisualStyleBackColor = true;
			// 
			// Stations
			// 
			this.AcceptButton = this.buttOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttCancel;
			this.ClientSize = new System.Drawing.Size(400, 215);
			this.Controls.Add(this.buttCancel);
			this.Controls.Add(this.buttOk);
			this.Controls.Add(this.txtUrl6);
			this.Controls.Add(this.txtName6);
			this.Controls.Add(this.lblStation6);
			this.Controls.Add(this.txtUrl5);
			this.Controls.Add(this.txtName5);
			this.Controls.Add(this.lblStation5);
			this.Controls.Add(this.txtUrl4);
			this.Controls.Add(this.txtName4);
			this.Controls.Add(this.lblStation4);
			this.Controls.Add(this.txtUrl3);
			this.Controls.Add(this.txtName3);
			this.Controls.Add(this.lblStation3);
			this.Controls.Add(this.txtUrl2);
			this.Controls.Add(this.txtName2);
			this.Controls.Add(this.lblStation2);
			this.Controls.Add(this.txtUrl1);
			this.Controls.Add(this.txtName1);
			this.Controls.Add(this.lblStation1);
			this.Controls.Add(this.lblUrl);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Stations";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preset buttons";
			this.Load += new System.EventHandler(this.Stations_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblUrl;
		private System.Windows.Forms.Label lblStation1;
		private System.Windows.Forms.TextBox txtName1;
		private System.Windows.Forms.TextBox txtUrl1;
		private System.Windows.Forms.Label lblStation2;
		private System.Windows.Forms.TextBox txtName2;
		private System.Windows.Forms.TextBox txtUrl2;
		private System.Windows.Forms.Label lblStation3;
		private System.Windows.Forms.TextBox txtName3;
		private System.Windows.Forms.TextBox txtUrl3;
		private System.Windows.Forms.Label lblStation4;
		private System.Windows.Forms.TextBox txtName4;
		private System.Windows.Forms.TextBox txtUrl4;
		private System.Windows.Forms.Label lblStation5;
		private System.Windows.Forms.TextBox txtName5;
		private System.Windows.Forms.TextBox txtUrl5;
		private System.Windows.Forms.Label lblStation6;
		private System.Windows.Forms.TextBox txtName6;
		private System.Windows.Forms.TextBox txtUrl6;
		private System.Windows.Forms.Button buttOk;
		private System.Windows.Forms.Button buttCancel;
	}
}
