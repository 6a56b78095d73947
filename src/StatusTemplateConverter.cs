/*
 * Turns an entry's integer status into the ControlTemplate of its 48-pixel icon
 * (EntryPanelFactory): 0 ok (green tick), 1 warning (amber exclamation mark), 2 error (red cross);
 * any other value gets a plain grey disc. Each template is built once, frozen by sealing, and then
 * shared by every row.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace App
{
    public sealed class StatusTemplateConverter : IValueConverter
    {
        private static readonly ControlTemplate[] templates =
        {
            CreateTemplate(Color.FromRgb(0x2E, 0xA0, 0x43), "M 13,25 L 21,33 L 35,16"),
            CreateTemplate(Color.FromRgb(0xE8, 0xA2, 0x02), "M 24,12 L 24,28 M 24,34 L 24,36"),
            CreateTemplate(Color.FromRgb(0xD1, 0x34, 0x38), "M 16,16 L 32,32 M 32,16 L 16,32")
        };

        private static readonly ControlTemplate unknown = CreateTemplate(Colors.Gray, null);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int status && status >= 0 && status < templates.Length)
                return templates[status];
            return unknown;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A disc of the given colour filling the 48×48 box, with the glyph stroked in white on top.
        /// </summary>
        private static ControlTemplate CreateTemplate(Color color, string glyph)
        {
            var box = new FrameworkElementFactory(typeof(Viewbox));
            var canvas = new FrameworkElementFactory(typeof(Canvas));
            canvas.SetValue(FrameworkElement.WidthProperty, 48.0);
            canvas.SetValue(FrameworkElement.HeightProperty, 48.0);
            box.AppendChild(canvas);

            var disc = new FrameworkElementFactory(typeof(Ellipse));
            disc.SetValue(FrameworkElement.WidthProperty, 48.0);
            disc.SetValue(FrameworkElement.HeightProperty, 48.0);
            var fill = new SolidColorBrush(color);
            fill.Freeze();
            disc.SetValue(Shape.FillProperty, fill);
            canvas.AppendChild(disc);

            if (glyph != null)
            {
                var mark = new FrameworkElementFactory(typeof(Path));
                var data = Geometry.Parse(glyph);
                data.Freeze();
                mark.SetValue(Path.DataProperty, data);
                mark.SetValue(Shape.StrokeProperty, Brushes.White);
                mark.SetValue(Shape.StrokeThicknessProperty, 4.0);
                mark.SetValue(Shape.StrokeStartLineCapProperty, PenLineCap.Round);
                mark.SetValue(Shape.StrokeEndLineCapProperty, PenLineCap.Round);
                mark.SetValue(Shape.StrokeLineJoinProperty, PenLineJoin.Round);
                canvas.AppendChild(mark);
            }

            var template = new ControlTemplate(typeof(ContentControl)) { VisualTree = box };
            template.Seal();
            return template;
        }
    }
}
