/*
 * UI side of keyboard lighting: messages about the lighting link are shown a little later on the
 * UI thread, once the window that was starting has had time to appear; and it tells which cheats
 * have no key to light.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

internal static class RgbDeviceDispatcher
{
    private const int MessageDelayMilliseconds = 3000;

    public static void ShowDelayedMessage(string message)
    {
        Application.Current?.Dispatcher.InvokeAsync(async () =>
        {
            await Task.Delay(MessageDelayMilliseconds);
            MessageBox.Show(message);
        });
    }

    /// <summary>
    /// True for a cheat that is not switched by a hotkey in the list: one without a hotkey, or one
    /// hidden or locked, which the list shows with a button instead.
    /// </summary>
    public static bool ShouldShowActivateButton(ToggleItem cheat)
    {
        return cheat.Hotkey == null || !cheat.IsVisible || !cheat.IsAvailable;
    }
}
