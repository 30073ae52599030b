/*
 * Modal settings dialog for choosing a display font, its color, a background color and two
 * spectrum colors. The constructor takes the current values, fills the color swatches and draws a
 * text preview. Each Select button opens a standard font or color dialog and, on OK, stores the
 * choice in a field and refreshes the matching swatch or preview. The caller reads the results
 * through the read-only properties after ShowDialog returns. OK and Cancel differ only in the
 * DialogResult they close with.
 */
using System;
using System.Windows.Forms;

namespace Webradio2
{
    public class ScreenSettings : Form
    {
        private System.Windows.Forms.GroupBox gbFont;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button buttSelectBgColor;
        private System.Windows.Forms.PictureBox pbBgColor;
        private System.Windows.Forms.Button buttSelectSpectrum2;
        private System.Windows.Forms.Button buttSelectSpectrum1;
        private System.Windows.Forms.PictureBox pbSpectrumColor2;
        private System.Windows.Forms.PictureBox pbSpectrumColor1;
        private System.Windows.Forms.Button buttSelectFont;
        private System.Windows.Forms.Button buttCancel;
        private System.Windows.Forms.Button buttOk;
        private System.Windows.Forms.Button buttSelectFontColor;
        private System.Windows.Forms.PictureBox pbFont;
        /// <summary>
        /// Current choices, seeded by the constructor and overwritten as soon as a picker returns
        /// OK.
        /// </summary>
        private System.Drawing.Font font;
        private System.Drawing.Color fontColor;
        private System.Drawing.Color bgColor;
        private System.Drawing.Color spectrumColor1;
        private System.Drawing.Color spectrumColor2;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three group boxes, the preview box pbFont at the top, and the OK and Cancel
        /// buttons; because those two buttons carry DialogResult values, clicking either one closes
        /// a form shown with ShowDialog and returns that result.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenSettings));
            this.gbFont = new System.Windows.Forms.GroupBox();
            this.buttSelectFontColor = new System.Windows.Forms.Button();
            this.buttSelectFont = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttSelectBgColor = new System.Windows.Forms.Button();
            this.pbBgColor = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttSelectSpectrum2 = new System.Windows.Forms.Button();
            this.buttSelectSpectrum1 = new System.Windows.Forms.Button();
            this.pbSpectrumColor2 = new System.Windows.Forms.PictureBox();
            this.pbSpectrumColor1 = new System.Windows.Forms.PictureBox();
            this.buttCancel = new System.Windows.Forms.Button();
            this.buttOk = new System.Windows.Forms.Button();
            this.pbFont = new System.Windows.Forms.PictureBox();
            this.gbFont.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBgColor)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSpectrumColor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSpectrumColor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFont)).BeginInit();
            this.SuspendLayout();
            // 
            // gbFont
            // 
            this.gbFont.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFont.Controls.Add(this.buttSelectFontColor);
            this.gbFont.Controls.Add(this.buttSelectFont);
            this.gbFont.Location = new System.Drawing.Point(12, 31);
            this.gbFont.Name = "gbFont";
            this.gbFont.Size = new System.Drawing.Size(230, 66);
            this.gbFont.TabIndex = 0;
            this.gbFont.TabStop = false;
            this.gbFont.Text = "Font";
            // 
            // buttSelectFontColor
            // 
            this.buttSelectFontColor.Location = new System.Drawing.Point(108, 28);
            this.buttSelectFontColor.Name = "buttSelectFontColor";
            this.buttSelectFontColor.Size = new System.Drawing.Size(96, 23);
            this.buttSelectFontColor.TabIndex = 10;
            this.buttSelectFontColor.Text = "Select Font color";
            this.buttSelectFontColor.UseVisualStyleBackColor = true;
            this.buttSelectFontColor.Click += new System.EventHandler(this.buttSelectFontColor_Click);
            // 
            // buttSelectFont
            // 
            this.buttSelectFont.Location = new System.Drawing.Point(6, 28);
            this.buttSelectFont.Name = "buttSelectFont";
            this.buttSelectFont.Size = new System.Drawing.Size(96, 23);
            this.buttSelectFont.TabIndex = 8;
            this.buttSelectFont.Text = "Select Font";
            this.buttSelectFont.UseVisualStyleBackColor = true;
            this.buttSelectFont.Click += new System.EventHandler(this.buttSelectFont_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.buttSelectBgColor);
            this.groupBox2.Controls.Add(this.pbBgColor);
            this.groupBox2.Location = new System.Drawing.Point(12, 103);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(230, 66);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Background color";
            // 
            // buttSelectBgColor
            // 
            this.buttSelectBgColor.Location = new System.Drawing.Point(35, 28);
            this.buttSelectBgColor.Name = "buttSelectBgColor";
            this.buttSelectBgColor.Size = new System.Drawing.Size(75, 23);
            this.buttSelectBgColor.TabIndex = 7;
            this.buttSelectBgColor.Text = "Select";
            this.buttSelectBgColor.UseVisualStyleBackColor = true;
            this.buttSelectBgColor.Click += new System.EventHandler(this.buttSelectBgColor_Click);
            // 
            // pbBgColor
            // 
            this.pbBgColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbBgColor.Location = new System.Drawing.Point(6, 28);
            this.pbBgColor.Name = "pbBgColor";
            this.pbBgColor.Size = new System.Drawing.Size(23, 23);
            this.pbBgColor.TabIndex = 3;
            this.pbBgColor.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.buttSelectSpectrum2);
            this.groupBox3.Controls.Add(this.buttSelectSpectrum1);
            this.groupBox3.Controls.Add(this.pbSpectrumColor2);
            this.groupBox3.Controls.Add(this.pbSpectrumColor1);
            this.groupBox3.Location = new System.Drawing.Point(12, 175);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(230, 66);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Spectrum colors";
            // 
            // buttSelectSpectrum2
            // 
            this.buttSelectSpectrum2.Location = new System.Drawing.Point(145, 28);
            this.buttSelectSpectrum2.Name = "buttSelectSpectrum2";
            this.buttSelectSpectrum2.Size = new System.Drawing.Size(75, 23);
            this.buttSelectSpectrum2.TabIndex = 7;
            this.buttSelectSpectrum2.Text = "Select";
            this.buttSelectSpectrum2.UseVisualStyleBackColor = true;
            this.buttSelectSpectrum2.Click += new System.EventHandler(this.buttSelectSpectrum2_Click);
            // 
            // buttSelectSpectrum1
            // 
            this.buttSelectSpectrum1.Location = new System.Drawing.Point(35, 28);
            this.buttSelectSpectrum1.Name = "buttSelectSpectrum1";
            this.buttSelectSpectrum1.Size = new System.Drawing.Size(75, 23);
            this.buttSelectSpectrum1.TabIndex = 6;
            this.buttSelectSpectrum1.Text = "Select";
            this.buttSelectSpectrum1.UseVisualStyleBackColor = true;
            this.buttSelectSpectrum1.Click += new System.EventHandler(this.buttSelectSpectrum1_Click);
            // 
            // pbSpectrumColor2
            // 
            this.pbSpectrumColor2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbSpectrumColor2.Location = new System.Drawing.Point(116, 28);
            this.pbSpectrumColor2.Name = "pbSpectrumColor2";
            this.pbSpectrumColor2.Size = new System.Drawing.Size(23, 23);
            this.pbSpectrumColor2.TabIndex = 5;
            this.pbSpectrumColor2.TabStop = false;
            // 
            // pbSpectrumColor1
            // 
            this.pbSpectrumColor1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbSpectrumColor1.Location = new System.Drawing.Point(6, 28);
            this.pbSpectrumColor1.Name = "pbSpectrumColor1";
            this.pbSpectrumColor1.Size = new System.Drawing.Size(23, 23);
            this.pbSpectrumColor1.TabIndex = 4;
            this.pbSpectrumColor1.TabStop = false;
            // 
            // buttCancel
            // 
            this.buttCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttCancel.Location = new System.Drawing.Point(167, 252);
            this.buttCancel.Name = "buttCancel";
            this.buttCancel.Size = new System.Drawing.Size(75, 23);
            this.buttCancel.TabIndex = 5;
            this.buttCancel.Text = "Cancel";
            this.buttCancel.UseVisualStyleBackColor = true;
            // 
            // buttOk
            // 
            this.buttOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttOk.Location = new System.Drawing.Point(86, 252);
            this.buttOk.Name = "buttOk";
            this.buttOk.Size = new System.Drawing.Size(75, 23);
            this.buttOk.TabIndex = 4;
            this.buttOk.Text = "OK";
            this.buttOk.UseVisualStyleBackColor = true;
            // 
            // pbFont
            // 
            this.pbFont.Location = new System.Drawing.Point(12, 4);
            this.pbFont.Name = "pbFont";
            this.pbFont.Size = new System.Drawing.Size(230, 21);
            this.pbFont.TabIndex = 8;
            this.pbFont.TabStop = false;
            // 
            // ScreenSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(254, 287);
            this.Controls.Add(this.pbFont);
            this.Controls.Add(this.buttCancel);
            this.Controls.Add(this.buttOk);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbFont);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ScreenSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Screen Settings";
            this.Load += new System.EventHandler(this.ScreenSettings_Load);
            this.gbFont.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbBgColor)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSpectrumColor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSpectrumColor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFont)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        #region Constructor
        //Constructor
        public ScreenSettings (System.Drawing.Font font, System.Drawing.Color fontColor , System.Drawing.Color bgColor, System.Drawing.Color spectrumColor1, System.Drawing.Color spectrumColor2)
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            this.font = font;
            this.fontColor = fontColor;
            this.bgColor = bgColor;
            this.spectrumColor1 = spectrumColor1;
            this.spectrumColor2 = spectrumColor2;

            // Must follow InitializeComponent, because the preview bitmap takes its size from
            // pbFont (230 by 21 pixels as laid out) and the swatches must already exist.
            SetFontImage();
            this.pbBgColor.BackColor = bgColor;
            this.pbSpectrumColor1.BackColor = spectrumColor1;
            this.pbSpectrumColor2.BackColor = spectrumColor2;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Sizes a bitmap to pbFont, fills it with the background color and draws the sample
        /// sentence in the current font and font color at its top-left corner.
        /// </summary>
        private void SetFontImage()
        {
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(this.pbFont.Width, this.pbFont.Height);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
            using (System.Drawing.SolidBrush bgBrush = new System.Drawing.SolidBrush(this.bgColor))
            using (System.Drawing.SolidBrush fontBrush = new System.Drawing.SolidBrush(this.fontColor))
            {
                g.FillRectangle(bgBrush, 0, 0, image.Width, image.Height);
                g.DrawString("This is how the text will look", this.font, fontBrush, 0,0);
            }
            // The previous preview is disposed once the new one is shown.
            System.Drawing.Image oldImage = this.pbFont.Image;
            // The new image is assigned before the old one is disposed, so the box never holds a
            // disposed image.
            this.pbFont.Image = image;
            if (oldImage != null)
                oldImage.Dispose();
        }
        #endregion

        private void ScreenSettings_Load(object sender, EventArgs e)
        {

        }

        #region Properties

        /// <summary>
        /// Each property returns its field as last set, so a value picked before pressing Cancel is
        /// still reported, and only the dialog result tells whether to apply it.
        /// </summary>
        public System.Drawing.Font ScreenFont
        {
            get
            {
                return this.font;
            }
        }

        public System.Drawing.Color ScreenFontColor
        {
            get
            {
                return this.fontColor;
            }
        }

        public System.Drawing.Color BackgroundColor
        {
            get
            {
                return this.bgColor;
            }
        }

        public System.Drawing.Color SpectrumColor1
        {
            get
            {
                return this.spectrumColor1;
            }
        }

        public System.Drawing.Color SpectrumColor2
        {
            get
            {
                return this.spectrumColor2;
            }
        }

        #endregion

        #region Events
        private void buttSelectFont_Click(object sender, EventArgs e)
        {
            // The font dialog opens without the current font preselected, and only an OK result
            // replaces the stored font.
            System.Windows.Forms.FontDialog fd = new FontDialog();
            if (System.Windows.Forms.DialogResult.OK == fd.ShowDialog())
            {
                this.font = fd.Font;
                this.SetFontImage();
            }
        }

        private void buttSelectFontColor_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new ColorDialog();
            if (System.Windows.Forms.DialogResult.OK == cd.ShowDialog())
            {
                this.fontColor = cd.Color;
                this.SetFontImage();
            }
        }

        private void buttSelectBgColor_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new ColorDialog();
            if (System.Windows.Forms.DialogResult.OK == cd.ShowDialog())
            {
                // Both the swatch and the preview change, since the preview is drawn on the
                // background color.
                this.bgColor = cd.Color;
                this.pbBgColor.BackColor = this.bgColor;
                this.SetFontImage();
            }
        }

        private void buttSelectSpectrum1_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new ColorDialog();
            if (System.Windows.Forms.DialogResult.OK == cd.ShowDialog())
            {
                // Spectrum colors have no preview, so only their swatch is updated.
                this.spectrumColor1 = cd.Color;
                this.pbSpectrumColor1.BackColor = this.spectrumColor1;
            }
        }

        private void buttSelectSpectrum2_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new ColorDialog();
            if (System.Windows.Forms.DialogResult.OK == cd.ShowDialog())
            {
                this.spectrumColor2 = cd.Color;
                this.pbSpectrumColor2.BackColor = this.spectrumColor2;
            }
        }

        #endregion
    }
}
