/*
 * Builds rounded-rectangle paths from four corner arcs, and draws or fills them on a Graphics,
 * disposing each path after use.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Garvanex.Infrastructure.Tools
{
	public static class GraphicsExtensions
	{
		/// <summary>
		/// A zero radius gives a plain rectangle. The diameter is capped by the height and the
		/// width, so a 40 by 20 rectangle with radius 15 uses 20-pixel arcs and its short sides
		/// become half circles. Arcs are added clockwise from the top left, and CloseFigure joins
		/// the last arc to the first. The caller owns the returned path and must dispose it.
		/// </summary>
		public static GraphicsPath RoundedRect(Rectangle bounds, int radius)
		{
			var path = new GraphicsPath();

			if (radius == 0)
			{
				path.AddRectangle(bounds);
				return path;
			}

			int diameter = radius * 2;

			if (diameter > bounds.Height) diameter = bounds.Height;
			if (diameter > bounds.Width) diameter = bounds.Width;

			var size = new Size(diameter, diameter);
			var arc = new Rectangle(bounds.Location, size);

			// top left arc  
			path.AddArc(arc, 180, 90);

			// top right arc  
			arc.X = bounds.Right - diameter;
			path.AddArc(arc, 270, 90);

			// bottom right arc  
			arc.Y = bounds.Bottom - diameter;
			path.AddArc(arc, 0, 90);

			// bottom left arc 
			arc.X = bounds.Left;
			path.AddArc(arc, 90, 90);

			path.CloseFigure();
			
			return path;
		}

		/// <summary>
		/// Checks the graphics and pen for null before creating the path, which is disposed as soon
		/// as it is drawn.
		/// </summary>
		public static void DrawRoundedRectangle(this Graphics graphics, Rectangle bounds, int cornerRadius, Pen pen)
		{
			if (graphics == null)
				throw new ArgumentNullException("graphics");

			if (pen == null)
				throw new ArgumentNullException("pen");

			using (GraphicsPath roundedRect = RoundedRect(bounds, cornerRadius))
			{
				graphics.DrawPath(pen, roundedRect);
			}
		}

		public static void FillRoundedRectangle(this Graphics graphics, Rectangle bounds, int cornerRadius, Brush brush)
		{
			if (graphics == null)
				throw new ArgumentNullException("graphics");

			if (brush == null)
				throw new ArgumentNullException("brush");

			using (var roundedRect = RoundedRect(bounds, cornerRadius))
			{
				graphics.FillPath(brush, roundedRect);
			}
		}
	}
}
