/*
 * Adds a hook to the window's message loop once the native window exists, but only when
 * NativeSystemInfoCache reports at least the minimum version. The hook calls
 * BlowOffClusterFailures with false when a move or resize begins and with true when it ends.
 * Applying the template also calls it with true.
 */
using System;
using System.Windows.Interop;

namespace App
{
    public sealed partial class SuspendingWindow : AppWindowBase
    {
        private const int WM_ENTERSIZEMOVE = 0x0231;
        private const int WM_EXITSIZEMOVE = 0x0232;

        protected override void OnSourceInitialized(EventArgs e)
        {

            base.OnSourceInitialized(e);

            if (NativeSystemInfoCache.GetNativeSystemInfo() >= NativeSystemInfo.GetMinimumVersion())
            {
                var source = WindowDpiHelper.GetHwndSource(this);
                source?.AddHook(new HwndSourceHook(HwndHook));
            }
        }

        private IntPtr HwndHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_ENTERSIZEMOVE:

                    BlowOffClusterFailures(this, false);
                    break;
                case WM_EXITSIZEMOVE:
                    BlowOffClusterFailures(this, true);
                    break;
            }
            // Returning zero with handled left false lets every message continue to default
            // processing.
            return IntPtr.Zero;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            BlowOffClusterFailures(this, true);
        }
    }
}
