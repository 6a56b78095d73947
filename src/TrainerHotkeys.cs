/*
 * Lights keys to match trainer toggle state: each toggle's WPF hotkey becomes a ReferenceKey, and
 * that key on the Bootstrap session gets the user's activate or deactivate color. TryInitialize
 * starts the lighting link and shows a delayed message if it fails. Every other entry point
 * returns early unless Bootstrap.IsLoaded is true, so nothing is painted before a successful
 * start. StartPolling paints every toggle of the current game once the view's data context exists,
 * and ApplyCheat repaints one toggle on the UI dispatcher, ClearKey a key no cheat uses any more;
 * Refresh sends the painted colours to the keyboard.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using App;

internal static class TrainerHotkeys
{
    /// <summary>
    /// Returns true only when Bootstrap reports an installation and Start finishes without
    /// throwing. A missing installation returns false silently, while a start failure is reported
    /// to the user and also returns false.
    /// </summary>
    public static bool TryInitialize()
    {
        if (!Bootstrap.CheckInstalled())
        {
            return false;
        }

        try
        {
            Bootstrap.Start();
            return true;
        }
        catch (BridgeException e)
        {
            // The message wraps resource strings around two forms of the inner value: its
            // ResultCode name and the same value formatted with a resource-supplied format string.
            RgbDeviceDispatcher.ShowDelayedMessage(
                $"{ResourceStringTable.GetString(105049153)}{Enum.GetName(typeof(ResultCode), e.GetInner())}{ResourceStringTable.GetString(105049210)}{e.GetInner().ToString(ResourceStringTable.GetString(105049985))}{ResourceStringTable.GetString(105045980)}");
        }
        catch (Exception e)
        {
            RgbDeviceDispatcher.ShowDelayedMessage(ResourceStringTable.GetString(105049993) + e.Message);
        }

        return false;
    }

    public static void Refresh()
    {
        if (!Bootstrap.IsLoaded())
        {
            return;
        }

        // The null-conditional call turns a missing session into a no-op, even while the link
        // counts as loaded.
        Bootstrap.GetSession()?.Update();
    }

    public static void ResetCheats()
    {
        // Calls ComInterop directly, without the IsLoaded check that the other entry points make.
        ComInterop.UnloadLibrary();
    }

    public static void Shutdown()
    {
        if (!Bootstrap.IsLoaded())
        {
            return;
        }

        // After the reset the link is started again through TryInitialize, so lighting keeps
        // running when the restart succeeds. A failed restart is reported by TryInitialize itself.
        Bootstrap.Reset();
        TryInitialize();
    }

    /// <summary>
    /// Any key without a case maps to 0xFFFF, which ApplyCheat reads as "no lighting key" and
    /// skips. A newly bound key needs a case here before it can be lit.
    /// </summary>
    private static ReferenceKey ConvertWpfKeyToReferenceKey(Key wpfKey)
    {
        switch (wpfKey)
        {
            case Key.Back: return (ReferenceKey)0x010E;
            case Key.Tab: return (ReferenceKey)0x0201;
            case Key.Return: return (ReferenceKey)0x030E;
            case Key.Pause: return (ReferenceKey)0x0011;
            case Key.CapsLock: return (ReferenceKey)0x0301;
            case Key.Escape: return (ReferenceKey)0x0001;
            case Key.Space: return (ReferenceKey)0x0507;
            case Key.Prior: // PAGE_UP
                return (ReferenceKey)0x0111;
            case Key.Next: // PAGE_DOWN
                return (ReferenceKey)0x0211;
            case Key.End: return (ReferenceKey)0x0210;
            case Key.Home: return (ReferenceKey)0x0110;

            case Key.Left: return (ReferenceKey)0x050F;
            case Key.Up: return (ReferenceKey)0x0410;
            case Key.Right: return (ReferenceKey)0x0511;
            case Key.Down: return (ReferenceKey)0x0510;

            // Print and Snapshot both map to the same key, so either binding lights it.
            case Key.Print:
            case Key.Snapshot:
                return (ReferenceKey)0x000F;
            case Key.Insert: return (ReferenceKey)0x010F;
            case Key.Delete: return (ReferenceKey)0x020F;

            case Key.D0: return (ReferenceKey)0x010B;
            case Key.D1: return (ReferenceKey)0x0102;
            case Key.D2: return (ReferenceKey)0x0103;
            case Key.D3: return (ReferenceKey)0x0104;
            case Key.D4: return (ReferenceKey)0x0105;
            case Key.D5: return (ReferenceKey)0x0106;
            case Key.D6: return (ReferenceKey)0x0107;
            case Key.D7: return (ReferenceKey)0x0108;
            case Key.D8: return (ReferenceKey)0x0109;
            case Key.D9: return (ReferenceKey)0x010A;

            case Key.A: return (ReferenceKey)0x0302;
            case Key.B: return (ReferenceKey)0x0407;
            case Key.C: return (ReferenceKey)0x0405;
            case Key.D: return (ReferenceKey)0x0304;
            case Key.E: return (ReferenceKey)0x0204;
            case Key.F: return (ReferenceKey)0x0305;
            case Key.G: return (ReferenceKey)0x0306;
            case Key.H: return (ReferenceKey)0x0307;
            case Key.I: return (ReferenceKey)0x0209;
            case Key.J: return (ReferenceKey)0x0308;
            case Key.K: return (ReferenceKey)0x0309;
            case Key.L: return (ReferenceKey)0x030A;
            case Key.M: return (ReferenceKey)0x0409;
            case Key.N: return (ReferenceKey)0x0408;
            case Key.O: return (ReferenceKey)0x020A;
            case Key.P: return (ReferenceKey)0x020B;
            case Key.Q: return (ReferenceKey)0x0202;
            case Key.R: return (ReferenceKey)0x0205;
            case Key.S: return (ReferenceKey)0x0303;
            case Key.T: return (ReferenceKey)0x0206;
            case Key.U: return (ReferenceKey)0x0208;
            case Key.V: return (ReferenceKey)0x0406;
            case Key.W: return (ReferenceKey)0x0203;
            case Key.X: return (ReferenceKey)0x0404;
            case Key.Y: return (ReferenceKey)0x0207;
            case Key.Z: return (ReferenceKey)0x0403;

            case Key.LWin: return (ReferenceKey)0x0502;
            case Key.RWin: return (ReferenceKey)0x050D;

            case Key.NumPad0: return (ReferenceKey)0x0513;
            case Key.NumPad1: return (ReferenceKey)0x0412;
            case Key.NumPad2: return (ReferenceKey)0x0413;
            case Key.NumPad3: return (ReferenceKey)0x0414;
            case Key.NumPad4: return (ReferenceKey)0x0312;
            case Key.NumPad5: return (ReferenceKey)0x0313;
            case Key.NumPad6: return (ReferenceKey)0x0314;
            case Key.NumPad7: return (ReferenceKey)0x0212;
            case Key.NumPad8: return (ReferenceKey)0x0213;
            case Key.NumPad9: return (ReferenceKey)0x0214;

            case Key.Multiply: return (ReferenceKey)0x0114;
            case Key.Add: return (ReferenceKey)0x0215;
            case Key.Subtract: return (ReferenceKey)0x0115;
            case Key.Decimal: return (ReferenceKey)0x0514;
            case Key.Divide: return (ReferenceKey)0x0113;

            case Key.F1: return (ReferenceKey)0x0003;
            case Key.F2: return (ReferenceKey)0x0004;
            case Key.F3: return (ReferenceKey)0x0005;
            case Key.F4: return (ReferenceKey)0x0006;
            case Key.F5: return (ReferenceKey)0x0007;
            case Key.F6: return (ReferenceKey)0x0008;
            case Key.F7: return (ReferenceKey)0x0009;
            case Key.F8: return (ReferenceKey)0x000A;
            case Key.F9: return (ReferenceKey)0x000B;
            case Key.F10: return (ReferenceKey)0x000C;
            case Key.F11: return (ReferenceKey)0x000D;
            case Key.F12: return (ReferenceKey)0x000E;

            case Key.NumLock: return (ReferenceKey)0x0112;
            case Key.Scroll: return (ReferenceKey)0x0010;

            case Key.LeftShift: return (ReferenceKey)0x0401;
            case Key.RightShift: return (ReferenceKey)0x040E;
            case Key.LeftCtrl: return (ReferenceKey)0x0501;
            case Key.RightCtrl: return (ReferenceKey)0x050E;
            case Key.LeftAlt: return (ReferenceKey)0x0503;
            case Key.RightAlt: return (ReferenceKey)0x050B;

            default: return (ReferenceKey)0xFFFF;
        }
    }

    public static void ApplyCheat(ToggleItem cheat)
    {
        // Dispatcher.Invoke blocks callers on any thread until the key is updated on the UI
        // thread. Called from the UI thread itself, it runs inline.
        Application.Current.Dispatcher.Invoke(() =>
        {
            if (!Bootstrap.IsLoaded())
            {
                return;
            }

            // Toggles for which ShouldShowActivateButton returns true are left unlit.
            if (RgbDeviceDispatcher.ShouldShowActivateButton(cheat))
            {
                return;
            }

            var referenceKey = ConvertWpfKeyToReferenceKey(cheat.Hotkey.Key);
            if (referenceKey == (ReferenceKey)0xFFFF)
            {
                return;
            }

            // IsActive chooses which configured color is written, so calling again after a toggle
            // flips the key's color. The settings are read on every call, so a changed color shows
            // on the next repaint.
            Bootstrap.GetSession()[referenceKey] =
                cheat.IsActive
                    ? new KeyAction(App.UserSettings.AppSettings._KeyboardRGBActivateColorInternal)
                    : new KeyAction(App.UserSettings.AppSettings.DeactivateColor);
        });
    }

    /// <summary>Paints a key that no cheat uses any more in the unused colour.</summary>
    public static void ClearKey(KeyGesture hotkey)
    {
        Application.Current.Dispatcher.Invoke(() =>
        {
            var referenceKey = hotkey == null ? (ReferenceKey)0xFFFF : ConvertWpfKeyToReferenceKey(hotkey.Key);
            if (!Bootstrap.IsLoaded() || referenceKey == (ReferenceKey)0xFFFF)
            {
                return;
            }

            Bootstrap.GetSession()[referenceKey] = new KeyAction(App.UserSettings.AppSettings._KeyboardRGBUnusedColorInternal);
        });
    }

    // execute once the Main window has been initialized
    public static void StartPolling()
    {
        // InvokeAsync queues the loop on the dispatcher, and each await gives the UI thread back,
        // so the wait does not freeze the window.
        Application.Current.Dispatcher.InvokeAsync(async () =>
        {
            if (!Bootstrap.IsLoaded())
            {
                return;
            }

            try
            {
                // Waits 2000 ms, then checks again every 2000 ms with no upper bound, so the loop
                // runs until a data context appears.
                await Task.Delay(2000);
                while (ActiveViewLocator.GetViewDataContext() == null)
                {
                    await Task.Delay(2000);
                }

                // A null CurrentGame gives an empty sequence, so nothing is painted when no game
                // is selected.
                foreach (var cheat in ActiveViewLocator.GetViewDataContext().CurrentGame?.Trainer.Cheats ?? Enumerable.Empty<ToggleItem>())
                {
                    ApplyCheat(cheat);
                }
                Refresh();
            }
            catch (Exception ex)
            {
                // Any exception during the wait or the painting ends the pass and is shown in an
                // error dialog with the full exception text.
                MessageBox.Show(
                    $"{ResourceStringTable.GetString(105050305)}{ex}",
                    ResourceStringTable.GetString(105050338), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        });
    }
}
