namespace Webradio2
{
	partial class FormEQ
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
			this.cbEQOn = new System.Windows.Forms.CheckBox();
			this.tbGain = new Webradio2.Equalizer.EQSlider();
			this.lblGain = new System.Windows.Forms.Label();
			this.lblPlus15 = new System.Windows.Forms.Label();
			this.lblZero = new System.Windows.Forms.Label();
			this.lblMinus15 = new System.Windows.Forms.Label();
			this.tbBand31 = new Webradio2.Equalizer.EQSlider();
			this.tbBand62 = new Webradio2.Equalizer.EQSlider();
			this.tbBand125 = new Webradio2.Equalizer.EQSlider();
			this.tbBand250 = new Webradio2.Equalizer.EQSlider();
			this.tbBand500 = new Webradio2.Equalizer.EQSlider();
			this.tbBand1k = new Webradio2.Equalizer.EQSlider();
			this.tbBand2k = new Webradio2.Equalizer.EQSlider();
			this.tbBand4k = new Webradio2.Equalizer.EQSlider();
			this.tbBand8k = new Webradio2.Equalizer.EQSlider();
			this.tbBand16k = new Webradio2.Equalizer.EQSlider();
			this.lbl31 = new System.Windows.Forms.Label();
			this.lbl62 = new System.Windows.Forms.Label();
			this.lbl125 = new System.Windows.Forms.Label();
			this.lbl250 = new System.Windows.Forms.Label();
			this.lbl500 = new System.Windows.Forms.Label();
			this.lbl1k = new System.Windows.Forms.Label();
			this.lbl2k = new System.Windows.Forms.Label();
			this.lbl4k = new System.Windows.Forms.Label();
			this.lbl8k = new System.Windows.Forms.Label();
			this.lbl16k = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cbEQOn
			// 
			this.cbEQOn.AutoSize = true;
			this.cbEQOn.Location = new System.Drawing.Point(8, 4);
			this.cbEQOn.Name = "cbEQOn";
			this.cbEQOn.Size = new System.Drawing.Size(40, 17);
			this.cbEQOn.TabIndex = 0;
			this.cbEQOn.Text = "On";
			this.cbEQOn.UseVisualStyleBackColor = true;
			this.cbEQOn.CheckedChanged += new System.EventHandler(this.cbEQOn_CheckedChanged);
			// 
			// tbGain
			// 
			this.tbGain.BarWidth = 6;
			this.tbGain.Location = new System.Drawing.Point(12, 26);
			this.tbGain.Name = "tbGain";
			this.tbGain.ShowProgress = true;
			this.tbGain.Size = new System.Drawing.Size(20, 86);
			this.tbGain.TabIndex = 1;
			this.tbGain.ValueChanged += new System.EventHandler(this.tbGain_ValueChanged);
			// 
			// tbBand31
			// 
			this.tbBand31.BarWidth = 6;
			this.tbBand31.Location = new System.Drawing.Point(64, 26);
			this.tbBand31.Name = "tbBand31";
			this.tbBand31.ShowProgress = true;
			this.tbBand31.Size = new System.Drawing.Size(20, 86);
			this.tbBand31.TabIndex = 2;
			// 
			// tbBand62
			// 
			this.tbBand62.BarWidth = 6;
			this.tbBand62.Location = new System.Drawing.Point(91, 26);
			this.tbBand62.Name = "tbBand62";
			this.tbBand62.ShowProgress = true;
			this.tbBand62.Size = new System.Drawing.Size(20, 86);
			this.tbBand62.TabIndex = 3;
			// 
			// tbBand125
			// 
			this.tbBand125.BarWidth = 6;
			this.tbBand125.Location = new System.Drawing.Point(118, 26);
			this.tbBand125.Name = "tbBand125";
			this.tbBand125.ShowProgress = true;
			this.tbBand125.Size = new System.Drawing.Size(20, 86);
			this.tbBand125.TabIndex = 4;
			// 
			// tbBand250
			// 
			this.tbBand250.BarWidth = 6;
			this.tbBand250.Location = new System.Drawing.Point(145, 26);
			this.tbBand250.Name = "tbBand250";
			this.tbBand250.ShowProgress = true;
			this.tbBand250.Size = new System.Drawing.Size(20, 86);
			this.tbBand250.TabIndex = 5;
			// 
			// tbBand500
			// 
			this.tbBand500.BarWidth = 6;
			this.tbBand500.Location = new System.Drawing.Point(172, 26);
			this.tbBand500.Name = "tbBand500";
			this.tbBand500.ShowProgress = true;
			this.tbBand500.Size = new System.Drawing.Size(20, 86);
			this.tbBand500.TabIndex = 6;
			// 
			// tbBand1k
			// 
			this.tbBand1k.BarWidth = 6;
			this.tbBand1k.Location = new System.Drawing.Point(199, 26);
			this.tbBand1k.Name = "tbBand1k";
			this.tbBand1k.ShowProgress = true;
			this.tbBand1k.Size = new System.Drawing.Size(20, 86);
			this.tbBand1k.TabIndex = 7;
			// 
			// tbBand2k
			// 
			this.tbBand2k.BarWidth = 6;
			this.tbBand2k.Location = new System.Drawing.Point(226, 26);
			this.tbBand2k.Name = "tbBand2k";
			this.tbBand2k.ShowProgress = true;
			this.tbBand2k.Size = new System.Drawing.Size(20, 86);
			this.tbBand2k.TabIndex = 8;
			// 
			// tbBand4k
			// 
			this.tbBand4k.BarWidth = 6;
			this.tbBand4k.Location = new System.Drawing.Point(253, 26);
			this.tbBand4k.Name = "tbBand4k";
			this.tbBand4k.ShowProgress = true;
			this.tbBand4k.Size = new System.Drawing.Size(20, 86);
			this.tbBand4k.TabIndex = 9;
			// 
			// tbBand8k
			// 
			this.tbBand8k.BarWidth = 6;
			this.tbBand8k.Location = new System.Drawing.Point(280, 26);
			this.tbBand8k.Name = "tbBand8k";
			this.tbBand8k.ShowProgress = true;
			this.tbBand8k.Size = new System.Drawing.Size(20, 86);
			this.tbBand8k.TabIndex = 10;
			// 
			// tbBand16k
			// 
			this.tbBand16k.BarWidth = 6;
			this.tbBand16k.Location = new System.Drawing.Point(307, 26);
			this.tbBand16k.Name = "tbBand16k";
			this.tbBand16k.ShowProgress = true;
			this.tbBand16k.Size = new System.Drawing.Size(20, 86);
			this.tbBand16k.TabIndex = 11;
			// 
			// lblGain
			// 
			this.lblGain.Location = new System.Drawing.Point(0, 114);
			this.lblGain.Name = "lblGain";
			this.lblGain.Size = new System.Drawing.Size(44, 14);
			this.lblGain.TabIndex = 12;
			this.lblGain.Text = "Gain";
			this.lblGain.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblPlus15
			// 
			this.lblPlus15.Location = new System.Drawing.Point(34, 22);
			this.lblPlus15.Name = "lblPlus15";
			this.lblPlus15.Size = new System.Drawing.Size(28, 14);
			this.lblPlus15.TabIndex = 13;
			this.lblPlus15.Text = "+15";
			this.lblPlus15.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblZero
			// 
			this.lblZero.Location = new System.Drawing.Point(34, 62);
			this.lblZero.Name = "lblZero";
			this.lblZero.Size = new System.Drawing.Size(28, 14);
			this.lblZero.TabIndex = 14;
			this.lblZero.Text = "0";
			this.lblZero.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblMinus15
			// 
			this.lblMinus15.Location = new System.Drawing.Point(34, 102);
			this.lblMinus15.Name = "lblMinus15";
			this.lblMinus15.Size = new System.Drawing.Size(28, 14);
			this.lblMinus15.TabIndex = 15;
			this.lblMinus15.Text = "-15";
			this.lblMinus15.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lbl31
			// 
			this.lbl31.Location = new System.Drawing.Point(60, 114);
			this.lbl31.Name = "lbl31";
			this.lbl31.Size = new System.Drawing.Size(28, 14);
			this.lbl31.TabIndex = 16;
			this.lbl31.Text = "31";
			this.lbl31.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbl62
			// 
			this.lbl62.Location = new System.Drawing.Point(87, 114);
			this.lbl62.Name = "lbl62";
			this.lbl62.Size = new System.Drawing.Size(28, 14);
			this.lbl62.TabIndex = 17;
			this.lbl62.Text = "62";
			this.lbl62.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbl125
			// 
			this.lbl125.Location = new System.Drawing.Point(114, 114);
			this.lbl125.Name = "lbl125";
			this.lbl125.Size = new System.Drawing.Size(28, 14);
			this.lbl125.TabIndex = 18;
			this.lbl125.Text = "125";
			this.lbl125.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbl250
			// 
			this.lbl250.Location = new System.Drawing.Point(141, 114);
			this.lbl250.Name = "lbl250";
			this.lbl250.Size = new System.Drawing.Size(28, 14);
			this.lbl250.TabIndex = 19;
			this.lbl250.Text = "250";
			this.lbl250.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbl500
			// 
			this.lbl500.Location = new System.Drawing.Point(168, 114);
			this.lbl500.Name = "lbl500";
			this.lbl500.Size = new System.Drawing.Size(28, 14);
			this.lbl500.TabIndex = 20;
			this.lbl500.Text = "500";
			this.lbl500.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbl1k
			// 
			this.lbl1k.Location = new System.Drawing.Point(195, 114);
			this.lbl1k.Name = "lbl1k";
			this.lbl1k.Size = new System.Drawing.Size(28, 14);
			this.lbl1k.TabIndex = 21;
			this.lbl1k.Text = "1k";
			this.lbl1k.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbl2k
			// 
			this.lbl2k.Location = new System.Drawing.Point(222, 114);
			this.lbl2k.Name = "lbl2k";
			this.lbl2k.Size = new System.Drawing.Size(28, 14);
			this.lbl2k.TabIndex = 22;
			this.lbl2k.Text = "2k";
			this.lbl2k.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbl4k
			// 
			this.lbl4k.Location = new System.Drawing.Point(249, 114);
			this.lbl4k.Name = "lbl4k";
			this.lbl4k.Size = new System.Drawing.Size(28, 14);
			this.lbl4k.TabIndex = 23;
			this.lbl4k.Text = "4k";
			this.lbl4k.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbl8k
			// 
			this.lbl8k.Location = new System.Drawing.Point(276, 114);
			this.lbl8k.Name = "lbl8k";
			this.lbl8k.Size = new System.Drawing.Size(28, 14);
			this.lbl8k.TabIndex = 24;
			this.lbl8k.Text = "8k";
			this.lbl8k.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbl16k
			// 
			this.lbl16k.Location = new System.Drawing.Point(303, 114);
			this.lbl16k.Name = "lbl16k";
			this.lbl16k.Size = new System.Drawing.Size(28, 14);
			this.lbl16k.TabIndex = 25;
			this.lbl16k.Text = "16k";
			this.lbl16k.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// FormEQ
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(334, 132);
			this.Controls.Add(this.lbl16k);
			this.Controls.Add(this.lbl8k);
			this.Controls.Add(this.lbl4k);
			this.Controls.Add(this.lbl2k);
			this.Controls.Add(this.lbl1k);
			this.Controls.Add(this.lbl500);
			this.Controls.Add(this.lbl250);
			this.Controls.Add(this.lbl125);
			this.Controls.Add(this.lbl62);
			this.Controls.Add(this.lbl31);
			this.Controls.Add(this.tbBand16k);
			this.Controls.Add(this.tbBand8k);
			this.Controls.Add(this.tbBand4k);
			this.Controls.Add(this.tbBand2k);
			this.Controls.Add(this.tbBand1k);
			this.Controls.Add(this.tbBand500);
			this.Controls.Add(this.tbBand250);
			this.Controls.Add(this.tbBand125);
			this.Controls.Add(this.tbBand62);
			this.Controls.Add(this.tbBand31);
			this.Controls.Add(this.lblMinus15);
			this.Controls.Add(this.lblZero);
			this.Controls.Add(this.lblPlus15);
			this.Controls.Add(this.lblGain);
			this.Controls.Add(this.tbGain);
			this.Controls.Add(this.cbEQOn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEQ";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Equalizer";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEQ_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.CheckBox cbEQOn;
		private Webradio2.Equalizer.EQSlider tbGain;
		private System.Windows.Forms.Label lblGain;
		private System.Windows.Forms.Label lblPlus15;
		private System.Windows.Forms.Label lblZero;
		private System.Windows.Forms.Label lblMinus15;
		private Webradio2.Equalizer.EQSlider tbBand31;
		private Webradio2.Equalizer.EQSlider tbBand62;
		private Webradio2.Equalizer.EQSlider tbBand125;
		private Webradio2.Equalizer.EQSlider tbBand250;
		private Webradio2.Equalizer.EQSlider tbBand500;
		private Webradio2.Equalizer.EQSlider tbBand1k;
		private Webradio2.Equalizer.EQSlider tbBand2k;
		private Webradio2.Equalizer.EQSlider tbBand4k;
		private Webradio2.Equalizer.EQSlider tbBand8k;
		private Webradio2.Equalizer.EQSlider tbBand16k;
		private System.Windows.Forms.Label lbl31;
		private System.Windows.Forms.Label lbl62;
		private System.Windows.Forms.Label lbl125;
		private System.Windows.Forms.Label lbl250;
		private System.Windows.Forms.Label lbl500;
		private System.Windows.Forms.Label lbl1k;
		private System.Windows.Forms.Label lbl2k;
		private System.Windows.Forms.Label lbl4k;
		private System.Windows.Forms.Label lbl8k;
		private System.Windows.Forms.Label lbl16k;
	}
}
