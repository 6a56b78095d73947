using System;
using System.Runtime.InteropServices;

namespace App
{
    public sealed partial class AnimatedImage
    {
        /// <summary>
        /// Stops the animation and frees the GDI+ image; the handle goes back to zero, which the
        /// rest of the control reads as nothing loaded. A second call finds nothing to free.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopAnimation();
                frameBytes = null;
            }
            if (NativeHandle != IntPtr.Zero)
            {
                NativeMethods.Gdip.DisposeImage(new HandleRef(this, NativeHandle));
                NativeHandle = IntPtr.Zero;
            }
        }
    }
}
