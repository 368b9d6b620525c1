using System;
using System.Drawing;

/// <summary>
/// Provides helper functions for various rotation actions.
/// </summary>
internal class RotationHelper
{
	internal RotationHelper()
	{
	}

	#region Static Methods

	/// <summary>
	/// Draws a rotated rectangle using the specified graphics context.
	/// </summary>
	/// <param name="graphics">A <see cref="Graphics"/> instance that represents the drawing context.</param>
	/// <param name="pen">A <see cref="Pen"/> that represents the color and width of the rectangle.</param>
	/// <param name="rectangle">A <see cref="Point"/> array that holds the four corner points of the rectangle.</param>
	internal static void DrawPolygon(Graphics graphics, Pen pen, Point[] rectangle)
	{
		if ((rectangle == null) || (rectangle.Length < 4))
			return;
		graphics.DrawLine(pen, rectangle[0], rectangle[1]);
		graphics.DrawLine(pen, rectangle[1], rectangle[2]);
		graphics.DrawLine(pen, rectangle[2], rectangle[3]);
		graphics.DrawLine(pen, rectangle[3], rectangle[0]);
	}

	/// <summary>
	/// Draws a rotated rectangle using the specified graphics context.
	/// </summary>
	/// <param name="graphics">A <see cref="Graphics"/> instance that represents the drawing context.</param>
	/// <param name="pen">A <see cref="Pen"/> that represents the color and width of the rectangle.</param>
	/// <param name="rectangle">A <see cref="PointF"/> array that holds the four corner points of the rectangle.</param>
	internal static void DrawPolygon(Graphics graphics, Pen pen, PointF[] rectangle)
	{
		if ((rectangle == null) || (rectangle.Length < 4))
			return;
		graphics.DrawLine(pen, rectangle[0], rectangle[1]);
		graphics.DrawLine(pen, rectangle[1], rectangle[2]);
		graphics.DrawLine(pen, rectangle[2], rectangle[3]);
		graphics.DrawLine(pen, rectangle[3], rectangle[0]);
	}

	/// <summary>
	/// Returns a point rotated around a specified center point.
	/// </summary>
	/// <param name="point">The <see cref="Point"/> to rotate.</param>
	/// <param name="angle">The angle of rotation.</param>
	/// <param name="center">The <see cref="Point"/> that represents the rotation center.</param>
	/// <returns>A <see cref="Point"/> that represents the new rotated point instance.</returns>
	internal static Point RotatePoint(Point point, double angle, Point center)
	{
		PointF rotatedPointF = RotatePoint(new PointF(point.X, point.Y), angle, new PointF(center.X, center.Y));
		return new Point((int)Math.Round(rotatedPointF.X), (int)Math.Round(rotatedPointF.Y));
	}

	/// <summary>
	/// Returns a point rotated around a specified center point.
	/// </summary>
	/// <param name="point">The <see cref="PointF"/> to rotate.</param>
	/// <param name="angle">The angle of rotation.</param>
	/// <param name="center">The <see cref="PointF"/> that represents the rotation center.</param>
	/// <returns>A <see cref="PointF"/> that represents the new rotated point instance.</returns>
	internal static PointF RotatePoint(PointF point, double angle, PointF center)
	{
		double angleRadians = angle * Math.PI / 180.0f;
		double cosTheta = Math.Cos(angleRadians);
		double sinTheta = Math.Sin(angleRadians);

		double censoredX = point.X - center.X;
		double censoredY = point.Y - center.Y;

		return new PointF(
			(float)(center.X + censoredX * cosTheta - censoredY * sinTheta),
			(float)(center.Y + censoredY * cosTheta + censoredX * sinTheta)
		);
	}

	/// <summary>
	/// Returns a rotated rectangle using the specified values.
	/// </summary>
	/// <param name="rectangle">The <see cref="Rectangle"/> to rotate.</param>
	/// <param name="angle">The angle of rotation.</param>
	/// <param name="center">The <see cref="Point"/> that represents the center of rotation.</param>
	/// <returns>A <see cref="Point"/> array that represents the *four* corner points of the rotated rectangle.</returns>
	internal static Point[] RotatePoint(Rectangle rectangle, double angle, Point center)
	{
		PointF[] rotatedRectangleF = RotatePoint(new RectangleF(rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height), angle, new PointF(center.X, center.Y));
		return new Point[] {new Point((int)Math.Round(rotatedRectangleF[0].X), (int)Math.Round(rotatedRectangleF[0].Y)), new Point((int)Math.Round(rotatedRectangleF[1].X), (int)Math.Round(rotatedRectangleF[1].Y)), new Point((int)Math.Round(rotatedRectangleF[2].X), (int)Math.Round(rotatedRectangleF[2].Y)), new Point((int)Math.Round(rotatedRectangleF[3].X), (int)Math.Round(rotatedRectangleF[3].Y))};
	}

	/// <summary>
	/// Returns a rotated rectangle using the specified values.
	/// </summary>
	/// <param name="rectangle">The <see cref="RectangleF"/> to rotate.</param>
	/// <param name="angle">The angle of rotation.</param>
	/// <param name="center">The <see cref="PointF"/> that represents the center of rotation.</param>
	/// <returns>A <see cref="PointF"/> array that represents the *four* corner points of the rotated rectangle.</returns>
	internal static PointF[] RotatePoint(RectangleF rectangle, double angle, PointF center)
	{
		return new PointF[] {
			RotatePoint(new PointF(rectangle.Left, rectangle.Top), angle, center),
			RotatePoint(new PointF(rectangle.Right - 1, rectangle.Top), angle, center),
			RotatePoint(new PointF(rectangle.Right - 1, rectangle.Bottom - 1), angle, center),
			RotatePoint(new PointF(rectangle.Left, rectangle.Bottom - 1), angle, center)
		};
	}

	#endregion
}
