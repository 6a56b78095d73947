/*
 * Captures a key combination typed into a text box and stores it as a KeyGesture on the
 * HotkeyPromptArgs data context. Enter confirms and Escape cancels through that object's commands.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace App
{
	public sealed partial class KeyCaptureBorder : Border
	{
		public KeyCaptureBorder()
		{
			InitializeComponent();
		}

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// When Alt is held, WPF reports Key.System and puts the real key in SystemKey, so
			// Alt+F4 is captured as F4 rather than System.
			Key key = ((e.Key != Key.System) ? e.Key : e.SystemKey);
			switch (key)
			{
			// Tab and lone modifier presses return without setting Handled, so Tab still moves
			// focus and pressing Ctrl alone does not replace the shown combination.
			case Key.Tab:
			case Key.LWin:
			case Key.RWin:
			case Key.LeftShift:
			case Key.RightShift:
			case Key.LeftCtrl:
			case Key.RightCtrl:
			case Key.LeftAlt:
			case Key.RightAlt:
				return;
			}
			if (key == Key.Return)
			{
				e.Handled = true;
				((HotkeyPromptArgs)DataContext).CloseCmd.Execute(null);
			}
			else if (key == Key.Escape)
			{
				e.Handled = true;
				((HotkeyPromptArgs)DataContext).CancelCmd.Execute(null);
			}
			else
			{
				e.Handled = true;
				ModifierKeys modifierKeys = GetModifierKeys();
				// Backspace with no modifiers stores a gesture of Key.None with no modifiers
				// instead of recording Backspace itself.
				if (modifierKeys == ModifierKeys.None && key == Key.Back)
				{
					((HotkeyPromptArgs)DataContext).Result = new KeyGesture(Key.None, ModifierKeys.None);
				}
				else
				{
					// A key that can't be a gesture with these modifiers (a letter or digit without
					// Ctrl, Alt or Windows) is not taken.
					try
					{
						((HotkeyPromptArgs)DataContext).Result = new KeyGesture(key, modifierKeys);
					}
					catch (System.NotSupportedException)
					{
						return;
					}
				}
				TextBox textBox = KeyTextBox;
				// If the stored gesture gives no text, the box falls back to the original gesture,
				// or to an empty string when that is also null.
				string text = ((HotkeyPromptArgs)DataContext).Result?.GetDisplayStringForCulture(System.Globalization.CultureInfo.CurrentCulture);
				if (text == null)
				{
					text = ((HotkeyPromptArgs)DataContext).Original?.GetDisplayStringForCulture(System.Globalization.CultureInfo.CurrentCulture) ?? string.Empty;
				}
				textBox.Text = text;
			}
		}

		/// <summary>
		/// Reads the live state of each left and right modifier key instead of the event's own
		/// data, and includes the Windows key. Holding Ctrl and Shift gives Control|Shift.
		/// </summary>
		private static ModifierKeys GetModifierKeys()
		{
			ModifierKeys modifierKeys = ModifierKeys.None;
			if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
			{
				modifierKeys |= ModifierKeys.Control;
			}
			if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
			{
				modifierKeys |= ModifierKeys.Alt;
			}
			if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
			{
				modifierKeys |= ModifierKeys.Shift;
			}
			if (Keyboard.IsKeyDown(Key.LWin) || Keyboard.IsKeyDown(Key.RWin))
			{
				modifierKeys |= ModifierKeys.Windows;
			}
			return modifierKeys;
		}

		/// <summary>
		/// DataContext must already be a HotkeyPromptArgs here, or the cast throws. Focusing the
		/// box sends the first key presses to OnPreviewKeyDown.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			KeyTextBox.Text = ((HotkeyPromptArgs)DataContext).Original?.GetDisplayStringForCulture(System.Globalization.CultureInfo.CurrentCulture) ?? string.Empty;
			KeyTextBox.Focus();
		}
	}
}
