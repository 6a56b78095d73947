/*
 * A hotkey being changed in the settings: the stored gesture (BackupResult) and the one chosen
 * (Result); the gesture is typed into a KeyCaptureBorder.
 */
using System.Windows.Input;

namespace App
{
    public sealed class HotkeySelectionOptionsViewModel
    {
        public KeyGesture Result { get; set; }

        public KeyGesture BackupResult { get; set; }
    }
}
