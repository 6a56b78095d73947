/*
 * The other half of MessageWindow: the buttons a layout offers, each bound to its command (the
 * one matching the default result is the default button, Cancel answers Escape), and the image
 * drawn for a MessageBoxImage.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App
{
    public sealed partial class MessageWindow
    {
        private static void ConfigureButtons(MessageWindow window, MessageBoxButton button, MessageBoxResult defaultResult)
        {
            DialogChoice choices = button switch
            {
                MessageBoxButton.OKCancel => DialogChoice.Ok | DialogChoice.Cancel,
                MessageBoxButton.YesNo => DialogChoice.Yes | DialogChoice.No,
                MessageBoxButton.YesNoCancel => DialogChoice.Yes | DialogChoice.No | DialogChoice.Cancel,
                _ => DialogChoice.Ok
            };

            foreach (DialogChoice choice in DialogChoiceButtons.InOrder(choices))
            {
                switch (choice)
                {
                    case DialogChoice.Ok:
                        window.okAllowed = true;
                        window.okButton = CreateButton(ResourceStringTable.GetString(105101145), ShellCommands.ShellCommand14, defaultResult == MessageBoxResult.OK, false);
                        break;
                    case DialogChoice.Yes:
                        window.yesAllowed = true;
                        window.yesButton = CreateButton(ResourceStringTable.GetString(105096774), ShellCommands.GetShellCommand15(), defaultResult == MessageBoxResult.Yes, false);
                        break;
                    case DialogChoice.No:
                        window.noAllowed = true;
                        window.noButton = CreateButton(ResourceStringTable.GetString(105101102), ShellCommands.GetShellCommand16(), defaultResult == MessageBoxResult.No, false);
                        break;
                    case DialogChoice.Cancel:
                        window.cancelAllowed = true;
                        window.cancelButton = CreateButton(ResourceStringTable.GetString(105090017), ShellCommands.ShellCommand13, defaultResult == MessageBoxResult.Cancel, true);
                        break;
                }
            }
        }

        private static Button CreateButton(string label, ICommand command, bool isDefault, bool isCancel)
        {
            return new Button
            {
                Content = label,
                Command = command,
                IsDefault = isDefault,
                IsCancel = isCancel,
                MinWidth = 75,
                Margin = new Thickness(6, 0, 0, 0)
            };
        }

        private static void ConfigureImage(MessageWindow window, MessageBoxImage image)
        {
            // Hand, Stop, Exclamation and Asterisk share their values with the four named here.
            (string figure, Color color) = image switch
            {
                MessageBoxImage.Error => ("M12,0 A12,12 0 1 1 11.99,0 Z M7,7 L17,17 M17,7 L7,17", Colors.Firebrick),
                MessageBoxImage.Warning => ("M12,0 L24,22 L0,22 Z M12,7 L12,15 M12,17 L12,19", Colors.DarkOrange),
                MessageBoxImage.Information => ("M12,0 A12,12 0 1 1 11.99,0 Z M12,10 L12,18 M12,5 L12,7", Colors.SteelBlue),
                MessageBoxImage.Question => ("M12,0 A12,12 0 1 1 11.99,0 Z M8,8 A4,4 0 1 1 12,12 L12,15 M12,17 L12,19", Colors.SteelBlue),
                _ => (null, Colors.Transparent)
            };

            window.ShowImage = figure != null;
            window.Image = figure == null ? null : Geometry.Parse(figure);
            window.ImageBrush = new SolidColorBrush(color);
        }
    }
}
