// Stand-in for the third-party StickyWindow library (namespace Blue.Windows), written from its
// one caller: new StickyWindow(form) { StickOnMove = true, IsParent = true }.
// It works on the form's Move event (Mono has no WM_MOVING): a moved form snaps to the edges of
// the screen's working area and of other sticky forms near it, and a parent drags along the
// sticky forms that touch it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Blue.Windows
{
	public class StickyWindow
	{
		private static readonly List<StickyWindow> windows = new List<StickyWindow>();

		private readonly Form form;
		private Point lastLocation;
		private bool moving;

		/// <summary>Snap the form's edges while it moves.</summary>
		public bool StickOnMove { get; set; }

		/// <summary>Drag the sticky windows that touch the form when it moves.</summary>
		public bool IsParent { get; set; }

		/// <summary>How near, in pixels, an edge must come to snap.</summary>
		public int StickGap { get; set; }

		public StickyWindow(Form form)
		{
			this.form = form;
			StickGap = 20;
			lastLocation = form.Location;
			form.Move += OnMove;
			form.FormClosed += OnGone;
			form.Disposed += OnGone;
			windows.Add(this);
		}

		private void OnGone(object sender, EventArgs e)
		{
			windows.Remove(this);
		}

		private static bool Usable(StickyWindow window)
		{
			return !window.form.IsDisposed && window.form.Visible && window.form.WindowState == FormWindowState.Normal;
		}

		private void OnMove(object sender, EventArgs e)
		{
			if (moving)
				return;
			Rectangle oldBounds = new Rectangle(lastLocation, form.Size);
			List<StickyWindow> stuck = new List<StickyWindow>();
			if (IsParent)
			{
				foreach (StickyWindow window in windows)
				{
					if (window != this && Usable(window) && Touches(window.form.Bounds, oldBounds))
						stuck.Add(window);
				}
			}

			if (StickOnMove && form.WindowState == FormWindowState.Normal)
			{
				Point location = Snap(form.Bounds, stuck);
				if (location != form.Location)
					SetLocation(location);
			}

			int dx = form.Location.X - lastLocation.X;
			int dy = form.Location.Y - lastLocation.Y;
			lastLocation = form.Location;
			if (dx == 0 && dy == 0)
				return;
			foreach (StickyWindow window in stuck)
				window.SetLocation(new Point(window.form.Left + dx, window.form.Top + dy));
		}

		private void SetLocation(Point location)
		{
			moving = true;
			try
			{
				form.Location = location;
			}
			finally
			{
				moving = false;
			}
			lastLocation = form.Location;
		}

		/// <summary>
		/// The location nearest to bounds that puts an edge on the working area's edge or on an
		/// edge of another sticky window, each axis on its own, within StickGap.
		/// </summary>
		private Point Snap(Rectangle bounds, List<StickyWindow> ignore)
		{
			int bestX = StickGap + 1;
			int bestY = StickGap + 1;
			int x = bounds.X;
			int y = bounds.Y;

			Rectangle area = Screen.FromRectangle(bounds).WorkingArea;
			Try(bounds.Left, area.Left, 0, ref x, ref bestX);
			Try(bounds.Right, area.Right, bounds.Width, ref x, ref bestX);
			Try(bounds.Top, area.Top, 0, ref y, ref bestY);
			Try(bounds.Bottom, area.Bottom, bounds.Height, ref y, ref bestY);

			foreach (StickyWindow window in windows)
			{
				if (window == this || ignore.Contains(window) || !Usable(window))
					continue;
				Rectangle other = window.form.Bounds;
				// Side by side: the vertical extents overlap (or nearly).
				if (bounds.Top <= other.Bottom + StickGap && bounds.Bottom >= other.Top - StickGap)
				{
					Try(bounds.Left, other.Right, 0, ref x, ref bestX);
					Try(bounds.Right, other.Left, bounds.Width, ref x, ref bestX);
					Try(bounds.Left, other.Left, 0, ref x, ref bestX);
					Try(bounds.Right, other.Right, bounds.Width, ref x, ref bestX);
				}
				// One above the other: the horizontal extents overlap (or nearly).
				if (bounds.Left <= other.Right + StickGap && bounds.Right >= other.Left - StickGap)
				{
					Try(bounds.Top, other.Bottom, 0, ref y, ref bestY);
					Try(bounds.Bottom, other.Top, bounds.Height, ref y, ref bestY);
					Try(bounds.Top, other.Top, 0, ref y, ref bestY);
					Try(bounds.Bottom, other.Bottom, bounds.Height, ref y, ref bestY);
				}
			}
			return new Point(x, y);
		}

		/// <summary>
		/// If edge is nearer to target than best, the form's position becomes target less offset
		/// (the edge's distance from the form's left or top).
		/// </summary>
		private static void Try(int edge, int target, int offset, ref int position, ref int best)
		{
			int distance = Math.Abs(edge - target);
			if (distance < best)
			{
				best = distance;
				position = target - offset;
			}
		}

		/// <summary>True when the two rectangles share part of an edge.</summary>
		private static bool Touches(Rectangle a, Rectangle b)
		{
			bool verticalOverlap = a.Top <= b.Bottom && a.Bottom >= b.Top;
			bool horizontalOverlap = a.Left <= b.Right && a.Right >= b.Left;
			return (verticalOverlap && (a.Left == b.Right || a.Right == b.Left))
				|| (horizontalOverlap && (a.Top == b.Bottom || a.Bottom == b.Top));
		}
	}
}
