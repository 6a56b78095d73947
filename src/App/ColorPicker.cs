/*
 * Picks a colour from a row of swatches or from #RRGGBB / #AARRGGBB text, and raises ColorChanged
 * with the chosen colour.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace App
{
    public class ColorPicker : UserControl
    {
        public static readonly RoutedEvent ColorChangedEvent = EventManager.RegisterRoutedEvent(nameof(ColorChanged), RoutingStrategy.Bubble, typeof(EventHandler<ValueEventArgs<Color>>), typeof(ColorPicker));

        private static readonly Color[] Swatches =
        {
            Colors.White, Colors.Black, Colors.Gray, Colors.Red, Colors.OrangeRed, Colors.Orange, Colors.Gold,
            Colors.Yellow, Colors.LimeGreen, Colors.Green, Colors.Teal, Colors.DeepSkyBlue, Colors.RoyalBlue,
            Colors.Navy, Colors.BlueViolet, Colors.Purple, Colors.HotPink, Colors.Brown,
        };

        private readonly TextBox hexBox = new TextBox { Width = 90, Margin = new Thickness(2) };

        public ColorPicker()
        {
            var grid = new UniformGrid { Columns = 6 };
            foreach (var color in Swatches)
            {
                var swatch = new Button { Width = 22, Height = 22, Margin = new Thickness(2), Background = new SolidColorBrush(color), ToolTip = color.ToString() };
                swatch.Click += (_, _) => OnColorChosen(color);
                grid.Children.Add(swatch);
            }

            hexBox.KeyDown += HexBox_KeyDown;
            var panel = new StackPanel { Margin = new Thickness(4) };
            panel.Children.Add(grid);
            panel.Children.Add(hexBox);
            Content = new Border { Background = SystemColors.WindowBrush, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1), Child = panel };
        }

        public event EventHandler<ValueEventArgs<Color>> ColorChanged
        {
            add => AddHandler(ColorChangedEvent, value);
            remove => RemoveHandler(ColorChangedEvent, value);
        }

        private void HexBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
                return;
            try
            {
                OnColorChosen((Color)ColorConverter.ConvertFromString(hexBox.Text.Trim()));
            }
            catch (FormatException)
            {
                hexBox.SelectAll();
            }
        }

        private void OnColorChosen(Color color)
        {
            hexBox.Text = color.ToString();
            var args = new ValueEventArgs<Color>(ColorChangedEvent, this);
            args.SetValue(color);
            RaiseEvent(args);
        }
    }
}
