/*
 * Draws and drives a vertical slider from 0 to 100. The Value setter clamps its input, repaints
 * and raises ValueChanged. The mouse handlers turn pixel positions into values through ValueFromY
 * and pass them to that setter. The private geometry properties map between Value and pixels, so
 * painting and hit testing share one track. That track starts half a thumb below the top and spans
 * Height minus the thumb height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Webradio2.Equalizer
{
	/// <summary>
	/// A vertical slider that draws itself: a track of BarWidth pixels and a thumb. Value runs from
	/// 0 (bottom) to 100 (top). With ShowProgress the track below the thumb is filled.
	/// Mouse click and drag change it.
	/// </summary>
	public class EQSlider : Control
	{
		public const int Minimum = 0;
		public const int Maximum = 100;
		private const int ThumbHeight = 7;

		private int value = 50;
		private int barWidth = 6;
		private bool showProgress = true;
		private bool dragging;

		/// <summary>
		/// Raised whenever Value changes, by the user or from code.
		/// </summary>
		public event EventHandler ValueChanged;

		public EQSlider()
		{
			// Double buffering with user painting avoids flicker, and ResizeRedraw repaints on
			// resize because every position depends on Height.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		public int Value
		{
			get
			{
				return value;
			}
			set
			{
				// Out-of-range input is clamped, not rejected: 150 becomes 100. An unchanged value
				// returns early, so there is no repaint and no ValueChanged.
				int v = Math.Max(Minimum, Math.Min(Maximum, value));
				if (v == this.value)
					return;
				this.value = v;
				Invalidate();
				OnValueChanged(EventArgs.Empty);
			}
		}

		public int BarWidth
		{
			get
			{
				return barWidth;
			}
			set
			{
				barWidth = Math.Max(1, value);
				Invalidate();
			}
		}

		public bool ShowProgress
		{
			get
			{
				return showProgress;
			}
			set
			{
				showProgress = value;
				Invalidate();
			}
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			EventHandler handler = ValueChanged;
			if (handler != null)
				handler(this, e);
		}

		#region Geometry

		private int TrackTop
		{
			get { return ThumbHeight / 2; }
		}

		private int TrackRange
		{
			// Kept at least 1 so ValueFromY cannot divide by zero when the control is shorter than
			// the thumb.
			get { return Math.Max(1, Height - ThumbHeight); }
		}

		private int ThumbCenterY
		{
			// Integer math with Maximum at the top. With Height 86 the range is 79, so Value 50
			// gives 3 + 50*79/100 = 42.
			get { return TrackTop + (Maximum - value) * TrackRange / Maximum; }
		}

		private int ValueFromY(int y)
		{
			// Inverse of ThumbCenterY in double math, clamped so drags past either end give 100 or
			// 0. With Height 86, y 42 gives 100 - 39*100/79 ≈ 50.6, which rounds to 51.
			double v = Maximum - (double)(y - TrackTop) * Maximum / TrackRange;
			return (int)Math.Round(Math.Max(Minimum, Math.Min(Maximum, v)));
		}

		#endregion Geometry

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);

			int barX = (Width - barWidth) / 2;
			int thumbY = ThumbCenterY;
			Rectangle track = new Rectangle(barX, TrackTop, barWidth - 1, TrackRange);

			using (Brush trackBrush = new SolidBrush(Enabled ? SystemColors.ControlDark : SystemColors.ControlLight))
				g.FillRectangle(trackBrush, track);
			// The fill runs from the thumb down to the track bottom, so it grows with Value.
			if (showProgress && thumbY < track.Bottom)
			{
				Color fill = Enabled ? SystemColors.Highlight : SystemColors.GrayText;
				using (Brush progressBrush = new SolidBrush(fill))
					g.FillRectangle(progressBrush, barX, thumbY, barWidth - 1, track.Bottom - thumbY);
			}
			using (Pen trackPen = new Pen(Enabled ? SystemColors.ControlDarkDark : SystemColors.ControlDark))
				g.DrawRectangle(trackPen, track);

			// The thumb spans nearly the full width and is centred vertically on thumbY.
			Rectangle thumb = new Rectangle(1, thumbY - ThumbHeight / 2, Width - 3, ThumbHeight - 1);
			using (Brush thumbBrush = new SolidBrush(Enabled ? SystemColors.ControlLightLight : SystemColors.Control))
				g.FillRectangle(thumbBrush, thumb);
			using (Pen thumbPen = new Pen(Enabled ? SystemColors.ControlDarkDark : SystemColors.GrayText))
			{
				g.DrawRectangle(thumbPen, thumb);
				g.DrawLine(thumbPen, thumb.Left + 3, thumbY, thumb.Right - 3, thumbY);
			}
			base.OnPaint(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}

		#endregion Painting

		#region Input

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			// WinForms captures the mouse on mouse down, so the drag goes on outside the control.
			dragging = true;
			Value = ValueFromY(e.Y);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Moves change Value only after a left press set dragging, and only while the left
			// button is still held.
			if (dragging && (e.Button & MouseButtons.Left) != 0)
				Value = ValueFromY(e.Y);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left)
				dragging = false;
		}

		#endregion Input
	}
}
