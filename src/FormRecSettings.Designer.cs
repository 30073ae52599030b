namespace Webradio2 {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	public partial class FormRecSettings : System.Windows.Forms.Form {
        private System.Windows.Forms.ComboBox cbEncoder;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbLame;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbLameBitrate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbLameQuality;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbLameMode;
        private System.Windows.Forms.Button buttOk;
        private System.Windows.Forms.Button buttCancel;
        private System.Windows.Forms.GroupBox gbOgg;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbOggBitrate;
        private System.Windows.Forms.NumericUpDown nudOggQuality;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton rbQuality;
        private System.Windows.Forms.RadioButton rbBitrate;
        private System.Windows.Forms.GroupBox gbCustom;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbCustomEncoder;
        private System.Windows.Forms.Button buttAddCustom;
        private System.Windows.Forms.Button buttEditCustom;
        private System.Windows.Forms.Button buttDeleteCustom;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblOutputsampleData;
        private System.Windows.Forms.TextBox txtrecordFolder;
        private System.Windows.Forms.Button buttRecordFolder;
        private System.Windows.Forms.Label label9;
		#region Vom Windows Form-Designer generierter Code
        
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Webradio2.FormRecSettings));
            this.cbEncoder = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.gbLame = new System.Windows.Forms.GroupBox();
            this.rbQuality = new System.Windows.Forms.RadioButton();
            this.rbBitrate = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cbLameQuality = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbLameMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbLameBitrate = new System.Windows.Forms.ComboBox();
            this.buttOk = new System.Windows.Forms.Button();
            this.buttCancel = new System.Windows.Forms.Button();
            this.gbOgg = new System.Windows.Forms.GroupBox();
            this.nudOggQuality = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbOggBitrate = new System.Windows.Forms.ComboBox();
            this.gbCustom = new System.Windows.Forms.GroupBox();
            this.lblOutputsampleData = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.buttDeleteCustom = new System.Windows.Forms.Button();
            this.buttAddCustom = new System.Windows.Forms.Button();
            this.buttEditCustom = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.cbCustomEncoder = new System.Windows.Forms.ComboBox();
            this.txtrecordFolder = new System.Windows.Forms.TextBox();
            this.buttRecordFolder = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.gbLame.SuspendLayout();
            this.gbOgg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOggQuality)).BeginInit();
            this.gbCustom.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbEncoder
            // 
            this.cbEncoder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEncoder.FormattingEnabled = true;
            this.cbEncoder.Items.AddRange(new object[] {
            "Lame",
            "OGG",
            "Custom"});
            this.cbEncoder.Location = new System.Drawing.Point(54, 19);
            this.cbEncoder.Name = "cbEncoder";
            this.cbEncoder.Size = new System.Drawing.Size(121, 21);
            this.cbEncoder.TabIndex = 0;
            this.cbEncoder.SelectedIndexChanged += new System.EventHandler(this.cbEncoder_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cbEncoder);
            this.groupBox1.Location = new System.Drawing.Point(12, 51);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(193, 49);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Encoder";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Encoder";
            // 
            // gbLame
            // 
            this.gbLame.Controls.Add(this.rbQuality);
            this.gbLame.Controls.Add(this.rbBitrate);
            this.gbLame.Controls.Add(this.label3);
            this.gbLame.Controls.Add(this.cbLameQuality);
            this.gbLame.Controls.Add(this.label2);
            this.gbLame.Controls.Add(this.cbLameMode);
            this.gbLame.Controls.Add(this.label1);
            this.gbLame.Controls.Add(this.cbLameBitrate);
            this.gbLame.Location = new System.Drawing.Point(12, 106);
            this.gbLame.Name = "gbLame";
            this.gbLame.Size = new System.Drawing.Size(193, 124);
            this.gbLame.TabIndex = 2;
            this.gbLame.TabStop = false;
            this.gbLame.Text = "Lame";
            // 
            // rbQuality
            // 
            this.rbQuality.AutoSize = true;
            this.rbQuality.Location = new System.Drawing.Point(70, 19);
            this.rbQuality.Name = "rbQuality";
            this.rbQuality.Size = new System.Drawing.Size(57, 17);
            this.rbQuality.TabIndex = 8;
            this.rbQuality.Text = "Quality";
            this.rbQuality.UseVisualStyleBackColor = true;
            // 
            // rbBitrate
            // 
            this.rbBitrate.AutoSize = true;
            this.rbBitrate.Location = new System.Drawing.Point(9, 19);
            this.rbBitrate.Name = "rbBitrate";
            this.rbBitrate.Size = new System.Drawing.Size(55, 17);
            this.rbBitrate.TabIndex = 7;
            this.rbBitrate.Text = "Bitrate";
            this.rbBitrate.UseVisualStyleBackColor = true;
            this.rbBitrate.CheckedChanged += new System.EventHandler(this.rbBitrate_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Quality";
            // 
            // cbLameQuality
            // 
            this.cbLameQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLameQuality.FormattingEnabled = true;
            this.cbLameQuality.Items.AddRange(new object[] {
            "Lame",
            "OGG"});
            this.cbLameQuality.Location = new System.Drawing.Point(54, 69);
            this.cbLameQuality.Name = "cbLameQuality";
            this.cbLameQuality.Size = new System.Drawing.Size(121, 21);
            this.cbLameQuality.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Mode";
            // 
            // cbLameMode
            // 
            this.cbLameMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLameMode.FormattingEnabled = true;
            this.cbLameMode.Items.AddRange(new object[] {
            "Lame",
            "OGG"});
            this.cbLameMode.Location = new System.Drawing.Point(54, 94);
            this.cbLameMode.Name = "cbLameMode";
            this.cbLameMode.Size = new System.Drawing.Size(121, 21);
            this.cbLameMode.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Bitrate";
            // 
            // cbLameBitrate
            // 
            this.cbLameBitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLameBitrate.FormattingEnabled = true;
            this.cbLameBitrate.Items.AddRange(new object[] {
            "Lame",
            "OGG"});
            this.cbLameBitrate.Location = new System.Drawing.Point(54, 42);
            this.cbLameBitrate.Name = "cbLameBitrate";
            this.cbLameBitrate.Size = new System.Drawing.Size(121, 21);
            this.cbLameBitrate.TabIndex = 1;
            // 
            // buttOk
            // 
            this.buttOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttOk.Location = new System.Drawing.Point(49, 232);
            this.buttOk.Name = "buttOk";
            this.buttOk.Size = new System.Drawing.Size(75, 23);
            this.buttOk.TabIndex = 14;
            this.buttOk.Text = "Ok";
            this.buttOk.UseVisualStyleBackColor = true;
            this.buttOk.Click += new System.EventHandler(this.buttOk_Click);
            // 
            // buttCancel
            // 
            this.buttCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttCancel.Location = new System.Drawing.Point(130, 232);
            this.buttCancel.Name = "buttCancel";
            this.buttCancel.Size = new System.Drawing.Size(75, 23);
            this.buttCancel.TabIndex = 13;
            this.buttCancel.Text = "Cancel";
            this.buttCancel.UseVisualStyleBackColor = true;
            // 
            // gbOgg
            // 
            this.gbOgg.Controls.Add(this.nudOggQuality);
            this.gbOgg.Controls.Add(this.label4);
            this.gbOgg.Controls.Add(this.label6);
            this.gbOgg.Controls.Add(this.cbOggBitrate);
            this.gbOgg.Location = new System.Drawing.Point(257, 67);
            this.gbOgg.Name = "gbOgg";
            this.gbOgg.Size = new System.Drawing.Size(193, 124);
            this.gbOgg.TabIndex = 15;
            this.gbOgg.TabStop = false;
            this.gbOgg.Text = "OGG";
            // 
            // nudOggQuality
            // 
            this.nudOggQuality.DecimalPlaces = 1;
            this.nudOggQuality.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudOggQuality.Location = new System.Drawing.Point(54, 56);
            this.nudOggQuality.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudOggQuality.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            -2147483648});
            this.nudOggQuality.Name = "nudOggQuality";
            this.nudOggQuality.Size = new System.Drawing.Size(120, 20);
            this.nudOggQuality.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Quality";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 26);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Bitrate";
            // 
            // cbOggBitrate
            // 
            this.cbOggBitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOggBitrate.FormattingEnabled = true;
            this.cbOggBitrate.Items.AddRange(new object[] {
            "Lame",
            "OGG"});
            this.cbOggBitrate.Location = new System.Drawing.Point(54, 23);
            this.cbOggBitrate.Name = "cbOggBitrate";
            this.cbOggBitrate.Size = new System.Drawing.Size(121, 21);
            this.cbOggBitrate.TabIndex = 1;
            // 
            // gbCustom
            // 
            this.gbCustom.Controls.Add(this.lblOutputsampleData);
            this.gbCustom.Controls.Add(this.label7);
            this.gbCustom.Controls.Add(this.buttDeleteCustom);
            this.gbCustom.Controls.Add(this.buttAddCustom);
            this.gbCustom.Controls.Add(this.buttEditCustom);
            this.gbCustom.Controls.Add(this.label8);
            this.gbCustom.Controls.Add(this.cbCustomEncoder);
            this.gbCustom.Location = new System.Drawing.Point(456, 67);
            this.gbCustom.Name = "gbCustom";
            this.gbCustom.Size = new System.Drawing.Size(193, 124);
            this.gbCustom.TabIndex = 16;
            this.gbCustom.TabStop = false;
            this.gbCustom.Text = "Custom encoder";
            // 
            // lblOutputsampleData
            // 
            this.lblOutputsampleData.AutoSize = true;
            this.lblOutputsampleData.Location = new System.Drawing.Point(6, 94);
            this.lblOutputsampleData.Name = "lblOutputsampleData";
            this.lblOutputsampleData.Size = new System.Drawing.Size(0, 13);
            this.lblOutputsampleData.TabIndex = 20;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 77);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(153, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Output sample data to encoder";
            // 
            // buttDeleteCustom
            // 
            this.buttDeleteCustom.Location = new System.Drawing.Point(121, 50);
            this.buttDeleteCustom.Name = "buttDeleteCustom";
            this.buttDeleteCustom.Size = new System.Drawing.Size(54, 23);
            this.buttDeleteCustom.TabIndex = 19;
            this.buttDeleteCustom.Text = "Delete";
            this.buttDeleteCustom.UseVisualStyleBackColor = true;
            this.buttDeleteCustom.Click += new System.EventHandler(this.buttDeleteCustom_Click);
            // 
            // buttAddCustom
            // 
            this.buttAddCustom.Location = new System.Drawing.Point(9, 50);
            this.buttAddCustom.Name = "buttAddCustom";
            this.buttAddCustom.Size = new System.Drawing.Size(54, 23);
            this.buttAddCustom.TabIndex = 18;
            this.buttAddCustom.Text = "Add";
            this.buttAddCustom.UseVisualStyleBackColor = true;
            this.buttAddCustom.Click += new System.EventHandler(this.buttAddCustom_Click);
            // 
            // buttEditCustom
            // 
            this.buttEditCustom.Location = new System.Drawing.Point(65, 50);
            this.buttEditCustom.Name = "buttEditCustom";
            this.buttEditCustom.Size = new System.Drawing.Size(54, 23);
            this.buttEditCustom.TabIndex = 17;
            this.buttEditCustom.Text = "Edit";
            this.buttEditCustom.UseVisualStyleBackColor = true;
            this.buttEditCustom.Click += new System.EventHandler(this.buttEditCustom_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 26);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(47, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Encoder";
            // 
            // cbCustomEncoder
            // 
            this.cbCustomEncoder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCustomEncoder.FormattingEnabled = true;
            this.cbCustomEncoder.Location = new System.Drawing.Point(54, 23);
            this.cbCustomEncoder.Name = "cbCustomEncoder";
            this.cbCustomEncoder.Size = new System.Drawing.Size(121, 21);
            this.cbCustomEncoder.TabIndex = 1;
            this.cbCustomEncoder.SelectedIndexChanged += new System.EventHandler(this.cbCustomEncoder_SelectedIndexChanged);
            // 
            // txtrecordFolder
            // 
            this.txtrecordFolder.Location = new System.Drawing.Point(12, 25);
            this.txtrecordFolder.Name = "txtrecordFolder";
            this.txtrecordFolder.ReadOnly = true;
            this.txtrecordFolder.Size = new System.Drawing.Size(162, 20);
            this.txtrecordFolder.TabIndex = 17;
            // 
            // buttRecordFolder
            // 
            this.buttRecordFolder.Location = new System.Drawing.Point(180, 23);
            this.buttRecordFolder.Name = "buttRecordFolder";
            this.buttRecordFolder.Size = new System.Drawing.Size(25, 23);
            this.buttRecordFolder.TabIndex = 18;
            this.buttRecordFolder.Text = "...";
            this.buttRecordFolder.UseVisualStyleBackColor = true;
            this.buttRecordFolder.Click += new System.EventHandler(this.buttRecordFolder_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 9);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(85, 13);
            this.label9.TabIndex = 19;
            this.label9.Text = "Recording folder";
            // 
            // FormRecSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(220, 264);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.buttRecordFolder);
            this.Controls.Add(this.txtrecordFolder);
            this.Controls.Add(this.gbCustom);
            this.Controls.Add(this.gbOgg);
            this.Controls.Add(this.buttOk);
            this.Controls.Add(this.buttCancel);
            this.Controls.Add(this.gbLame);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormRecSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Record Settings";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbLame.ResumeLayout(false);
            this.gbLame.PerformLayout();
            this.gbOgg.ResumeLayout(false);
            this.gbOgg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOggQuality)).EndInit();
            this.gbCustom.ResumeLayout(false);
            this.gbCustom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
