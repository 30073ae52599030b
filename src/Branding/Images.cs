/*
 * Renders a rounded-rectangle image on a 32-bit ARGB bitmap from an Images.Settings value.
 * GetRoundedRectangle first paints the whole canvas in the background color. It then builds one
 * path from four 10-pixel corner arcs and a body rectangle that sits 5 pixels inside the edges,
 * fills it, and can outline it and center text in the body. Brushes, pens and the Graphics are
 * disposed before returning, and the caller owns the returned bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace Branding
{
    public class Images
    {
        public Images()
        {
        }
        /// <summary>
        /// Options for GetRoundedRectangle, passed by value; Width and Height set the bitmap size,
        /// and TextFont must be set whenever Text is non-empty.
        /// </summary>
        public struct Settings
        {
            /// <summary>
            /// Paints the whole bitmap, and is also the shape's fill when ApplyInternalFill is
            /// false.
            /// </summary>
            public Color BackGroundColor;
            public Color BackColor;
            public Color ForeColor;
            public Color TextColor;
            public Color BorderColor;
            public Font TextFont;
            public string Text;
            public int Width;
            public int Height;
            public bool ApplyGlass;
            public bool ApplyInternalFill;
            public bool ApplyBorder;
        }

        public static Bitmap GetRoundedRectangle(Images.Settings ImageSetting)
        {
            Size CornerSize = new Size(10, 10);
            int X = 5;
            int Y = 5;
            int Width = ImageSetting.Width;
            int Height = ImageSetting.Height;
            // For a 100 by 40 image, RectRight is 85 and RectBottom is 25, so the right corner
            // boxes span x 85 to 95 and the bottom ones span y 25 to 35, leaving a 5-pixel margin.
            int RectRight = Width - (X + CornerSize.Width);
            int RectBottom = Height - (Y + CornerSize.Height);
            float ArcSweep = 90F;
            Bitmap Image = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            SolidBrush CornerBrush;
            Color FillColor;
            Graphics g = Graphics.FromImage(Image);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            //Corner Boxes
            Rectangle BGRect = new Rectangle(0, 0, Width, Height);
            SolidBrush BackGround = new SolidBrush(ImageSetting.BackGroundColor);
            g.FillRectangle(BackGround, BGRect);
            BackGround.Dispose();
            Rectangle TopLeft = new Rectangle(X, Y, CornerSize.Width, CornerSize.Height);
            Rectangle TopRight = new Rectangle(RectRight, Y, CornerSize.Width, CornerSize.Height);
            Rectangle BottomLeft = new Rectangle(X, RectBottom, CornerSize.Width, CornerSize.Height);
            Rectangle BottomRight = new Rectangle(RectRight, RectBottom, CornerSize.Width, CornerSize.Height);
            // In the same example Body is (5, 10, 90, 20), covering x 5 to 95 and y 10 to 30, so
            // it reaches the corner arcs; any text is centered in this rectangle.
            Rectangle Body = new Rectangle(X, CornerSize.Width, (X + RectRight), (RectBottom - Y));
            GraphicsPath FullBody = new GraphicsPath();
            // Start angles run clockwise from the positive x axis, so 180, 270, 90 and 360 with a
            // 90-degree sweep give the top-left, top-right, bottom-left and bottom-right quarters.
            FullBody.AddArc(TopLeft, 180, ArcSweep);
            FullBody.AddArc(TopRight, 270, ArcSweep);
            FullBody.AddRectangle(Body);
            FullBody.AddArc(BottomLeft, 90, ArcSweep);
            FullBody.AddArc(BottomRight, 360, ArcSweep);

            if (ImageSetting.ApplyInternalFill)
            {
                FillColor = ImageSetting.BackColor;
            }
            else
            {
                FillColor = ImageSetting.BackGroundColor;
            }
            CornerBrush = new SolidBrush(FillColor);
            FullBody.CloseAllFigures();
            g.FillPath(CornerBrush, FullBody);
            CornerBrush.Dispose();

            if (ImageSetting.ApplyBorder)
            {
                Pen BgPen = new Pen(ImageSetting.BorderColor, 1);
                Pen BorderPen = new Pen(FillColor, 1);
                g.DrawPath(BgPen, FullBody);
                // DrawPath also outlined the body rectangle's top and bottom edges inside the
                // shape; these lines repaint them in the fill color, from x 6 to 94 in the
                // example.
                g.DrawLine(BorderPen, Body.Left + 1, Body.Top, Body.Width + (X - 1), Body.Top);
                g.DrawLine(BorderPen, Body.Left + 1, Body.Bottom, Body.Width + (X - 1), Body.Bottom);
                BorderPen.Dispose();
                BgPen.Dispose();
            }
            if (ImageSetting.Text != null && ImageSetting.Text.Length > 0)
            {
                SolidBrush TextBrush = new SolidBrush(ImageSetting.TextColor);
                StringFormat stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                stringFormat.LineAlignment = StringAlignment.Center;
                g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                g.DrawString(ImageSetting.Text, ImageSetting.TextFont, TextBrush, Body, stringFormat);
                TextBrush.Dispose();
                stringFormat.Dispose();
            }
            g.Dispose();
            return Image;
        }
    }

}
