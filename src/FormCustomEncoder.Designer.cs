namespace Webradio2
{
	partial class FormCustomEncoder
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
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblExecutablePath = new System.Windows.Forms.Label();
			this.txtExecutablePath = new System.Windows.Forms.TextBox();
			this.lblArguments = new System.Windows.Forms.Label();
			this.txtArguments = new System.Windows.Forms.TextBox();
			this.lblFileExtension = new System.Windows.Forms.Label();
			this.txtFileExtension = new System.Windows.Forms.TextBox();
			this.lblOutputSampleData = new System.Windows.Forms.Label();
			this.cbOutputSampleData = new System.Windows.Forms.ComboBox();
			this.buttOk = new System.Windows.Forms.Button();
			this.buttCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(12, 9);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(35, 13);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(15, 25);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(270, 20);
			this.txtName.TabIndex = 1;
			// 
			// lblExecutablePath
			// 
			this.lblExecutablePath.AutoSize = true;
			this.lblExecutablePath.Location = new System.Drawing.Point(12, 51);
			this.lblExecutablePath.Name = "lblExecutablePath";
			this.lblExecutablePath.Size = new System.Drawing.Size(60, 13);
			this.lblExecutablePath.TabIndex = 2;
			this.lblExecutablePath.Text = "Executable";
			// 
			// txtExecutablePath
			// 
			this.txtExecutablePath.Location = new System.Drawing.Point(15, 67);
			this.txtExecutablePath.Name = "txtExecutablePath";
			this.txtExecutablePath.Size = new System.Drawing.Size(270, 20);
			this.txtExecutablePath.TabIndex = 3;
			// 
			// lblArguments
			// 
			this.lblArguments.AutoSize = true;
			this.lblArguments.Location = new System.Drawing.Point(12, 93);
			this.lblArguments.Name = "lblArguments";
			this.lblArguments.Size = new System.Drawing.Size(57, 13);
			this.lblArguments.TabIndex = 4;
			this.lblArguments.Text = "Arguments";
			// 
			// txtArguments
			// 
			this.txtArguments.Location = new System.Drawing.Point(15, 109);
			this.txtArguments.Name = "txtArguments";
			this.txtArguments.Size = new System.Drawing.Size(270, 20);
			this.txtArguments.TabIndex = 5;
			// 
			// lblFileExtension
			// 
			this.lblFileExtension.AutoSize = true;
			this.lblFileExtension.Location = new System.Drawing.Point(12, 135);
			this.lblFileExtension.Name = "lblFileExtension";
			this.lblFileExtension.Size = new System.Drawing.Size(72, 13);
			this.lblFileExtension.TabIndex = 6;
			this.lblFileExtension.Text = "File extension";
			// 
			// txtFileExtension
			// 
			this.txtFileExtension.Location = new System.Drawing.Point(15, 151);
			this.txtFileExtension.Name = "txtFileExtension";
			this.txtFileExtension.Size = new System.Drawing.Size(80, 20);
			this.txtFileExtension.TabIndex = 7;
			// 
			// lblOutputSampleData
			// 
			this.lblOutputSampleData.AutoSize = true;
			this.lblOutputSampleData.Location = new System.Drawing.Point(130, 135);
			this.lblOutputSampleData.Name = "lblOutputSampleData";
			this.lblOutputSampleData.Size = new System.Drawing.Size(100, 13);
			this.lblOutputSampleData.TabIndex = 8;
			this.lblOutputSampleData.Text = "Output sample data";
			// 
			// cbOutputSampleData
			// 
			this.cbOutputSampleData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOutputSampleData.FormattingEnabled = true;
			this.cbOutputSampleData.Items.AddRange(new object[] {
				"8 bit",
				"16 bit",
				"24 bit",
				"Stream's own"});
			this.cbOutputSampleData.Location = new System.Drawing.Point(133, 151);
			this.cbOutputSampleData.Name = "cbOutputSampleData";
			this.cbOutputSampleData.Size = new System.Drawing.Size(110, 21);
			this.cbOutputSampleData.TabIndex = 9;
			// 
			// buttOk
			// 
			this.buttOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttOk.Location = new System.Drawing.Point(151, 182);
			this.buttOk.Name = "buttOk";
			this.buttOk.Size = new System.Drawing.Size(64, 23);
			this.buttOk.TabIndex = 10;
			this.buttOk.Text = "Ok";
			this.buttOk.UseVisualStyleBackColor = true;
			// 
			// buttCancel
			// 
			this.buttCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttCancel.Location = new System.Drawing.Point(221, 182);
			this.buttCancel.Name = "buttCancel";
			this.buttCancel.Size = new System.Drawing.Size(64, 23);
			this.buttCancel.TabIndex = 11;
			this.buttCancel.Text = "Cancel";
			this.buttCancel.UseVisualStyleBackColor = true;
			// 
			// FormCustomEncoder
			// 
			this.AcceptButton = this.buttOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttCancel;
			this.ClientSize = new System.Drawing.Size(297, 215);
			this.Controls.Add(this.buttCancel);
			this.Controls.Add(this.buttOk);
			this.Controls.Add(this.cbOutputSampleData);
			this.Controls.Add(this.lblOutputSampleData);
			this.Controls.Add(this.txtFileExtension);
			this.Controls.Add(this.lblFileExtension);
			this.Controls.Add(this.txtArguments);
			this.Controls.Add(this.lblArguments);
			this.Controls.Add(this.txtExecutablePath);
			this.Controls.Add(this.lblExecutablePath);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormCustomEncoder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Custom encoder";
			this.Load += new System.EventHandler(this.FormCustomEncoder_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblExecutablePath;
		private System.Windows.Forms.TextBox txtExecutablePath;
		private System.Windows.Forms.Label lblArguments;
		private System.Windows.Forms.TextBox txtArguments;
		private System.Windows.Forms.Label lblFileExtension;
		private System.Windows.Forms.TextBox txtFileExtension;
		private System.Windows.Forms.Label lblOutputSampleData;
		private System.Windows.Forms.ComboBox cbOutputSampleData;
		private System.Windows.Forms.Button buttOk;
		private System.Windows.Forms.Button buttCancel;
	}
}
