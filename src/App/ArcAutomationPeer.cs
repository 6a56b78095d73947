/*
 * Builds the outline of an ArcShape inside its layout bounds: the ellipse touching the bounds is
 * swept from StartAngle to EndAngle (degrees, 0 at the top, clockwise). A thickness of zero gives
 * the bare arc line; a thickness that reaches the centre gives a pie slice; anything between gives
 * a band between the outer ellipse and the same ellipse inset by the thickness. A sweep of a full
 * turn or more gives the whole ellipse (a ring for a band).
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace App
{
    public sealed class ArcAutomationPeer : GeometryProvider<IShapeRendering>
    {
        protected override bool UpdateShape(IShapeRendering arc)
        {
            Rect bounds = LayoutBounds;
            double radiusX = bounds.Width / 2.0;
            double radiusY = bounds.Height / 2.0;
            Point center = new Point(bounds.X + radiusX, bounds.Y + radiusY);
            double radius = Math.Min(radiusX, radiusY);
            double thickness = arc.ArcThicknessUnit == LengthUnit.Percent ? arc.ArcThickness * radius : arc.ArcThickness;
            if (double.IsNaN(thickness) || thickness < 0.0)
            {
                thickness = 0.0;
            }
            thickness = Math.Min(thickness, radius);

            PathGeometry path = new PathGeometry { FillRule = FillRule.EvenOdd };
            double sweep = arc.EndAngle - arc.StartAngle;
            bool fullTurn = Math.Abs(sweep) >= 360.0;
            if (radius > 0.0)
            {
                if (fullTurn)
                {
                    path.Figures.Add(CreateEllipse(center, radiusX, radiusY, thickness > 0.0));
                    if (thickness > 0.0 && thickness < radius)
                    {
                        path.Figures.Add(CreateEllipse(center, radiusX - thickness, radiusY - thickness, true));
                    }
                }
                else
                {
                    path.Figures.Add(CreateSector(center, radiusX, radiusY, thickness, radius, arc.StartAngle, sweep));
                }
            }
            geometry = path;
            return true;
        }

        private static PathFigure CreateSector(Point center, double radiusX, double radiusY, double thickness, double radius, double startAngle, double sweep)
        {
            double endAngle = startAngle + sweep;
            bool isLargeArc = Math.Abs(sweep) > 180.0;
            SweepDirection direction = sweep >= 0.0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;
            SweepDirection back = sweep >= 0.0 ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;

            Point outerStart = PointAt(center, radiusX, radiusY, startAngle);
            Point outerEnd = PointAt(center, radiusX, radiusY, endAngle);
            PathFigure figure = new PathFigure { StartPoint = outerStart };
            figure.Segments.Add(new ArcSegment(outerEnd, new Size(radiusX, radiusY), 0.0, isLargeArc, direction, true));
            if (thickness <= 0.0)
            {
                // The bare arc: a line, nothing to fill.
                figure.IsFilled = false;
                return figure;
            }
            if (thickness >= radius)
            {
                figure.Segments.Add(new LineSegment(center, true));
            }
            else
            {
                double innerX = radiusX - thickness;
                double innerY = radiusY - thickness;
                figure.Segments.Add(new LineSegment(PointAt(center, innerX, innerY, endAngle), true));
                figure.Segments.Add(new ArcSegment(PointAt(center, innerX, innerY, startAngle), new Size(innerX, innerY), 0.0, isLargeArc, back, true));
            }
            figure.IsClosed = true;
            return figure;
        }

        private static PathFigure CreateEllipse(Point center, double radiusX, double radiusY, bool isFilled)
        {
            Point top = PointAt(center, radiusX, radiusY, 0.0);
            Point bottom = PointAt(center, radiusX, radiusY, 180.0);
            Size size = new Size(radiusX, radiusY);
            PathFigure figure = new PathFigure { StartPoint = top, IsClosed = true, IsFilled = isFilled };
            figure.Segments.Add(new ArcSegment(bottom, size, 0.0, false, SweepDirection.Clockwise, true));
            figure.Segments.Add(new ArcSegment(top, size, 0.0, false, SweepDirection.Clockwise, true));
            return figure;
        }

        /// <summary>
        /// The point of the ellipse at the given angle, measured clockwise from the top.
        /// </summary>
        private static Point PointAt(Point center, double radiusX, double radiusY, double angle)
        {
            double radians = angle * Math.PI / 180.0;
            return new Point(center.X + radiusX * Math.Sin(radians), center.Y - radiusY * Math.Cos(radians));
        }
    }
}
