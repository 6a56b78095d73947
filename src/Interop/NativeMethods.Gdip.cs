/*
 * The GDI+ flat API (gdiplus.dll) calls of AnimatedImage, which decodes animated images through
 * GDI+ handles rather than System.Drawing objects. GDI+ is started once, the first time one of
 * these calls is made. Each call returns a GDI+ status, 0 meaning success; StatusException turns
 * any other status into the exception that fits it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

internal static partial class NativeMethods
{
    internal static object PtrToStructure(IntPtr pointer, Type structureType)
    {
        return Marshal.PtrToStructure(pointer, structureType);
    }

    internal static class Gdip
    {
        private static readonly IntPtr startupToken;

        static Gdip()
        {
            var input = new StartupInput { GdiplusVersion = 1 };
            int status = GdiplusStartup(out startupToken, ref input, out _);
            if (status != 0)
                throw StatusException(status);
        }

        internal static Exception StatusException(int status)
        {
            string message = "GDI+ status " + status;
            switch (status)
            {
                case 2:
                case 13:
                case 20:
                case 21:
                    return new ArgumentException(message);
                case 3:
                case 5:
                    return new OutOfMemoryException(message);
                case 4:
                case 8:
                    return new InvalidOperationException(message);
                case 6:
                    return new NotImplementedException(message);
                case 10:
                    return new FileNotFoundException(message);
                case 11:
                    return new OverflowException(message);
                default:
                    return new ExternalException(message, status);
            }
        }

        internal static int LoadImageFromFile(string path, out IntPtr image) => GdipLoadImageFromFile(path, out image);

        internal static int LoadImageFromStream(IStream stream, out IntPtr image) => GdipLoadImageFromStream(stream, out image);

        internal static int ImageForceValidation(HandleRef image) => GdipImageForceValidation(image);

        internal static int DisposeImage(HandleRef image) => GdipDisposeImage(image);

        internal static int GetImageRawFormat(HandleRef image, ref Guid format) => GdipGetImageRawFormat(image, ref format);

        internal static int GetFrameDimensionsCount(HandleRef image, out int count) => GdipImageGetFrameDimensionsCount(image, out count);

        internal static int GetFrameDimensionsList(HandleRef image, IntPtr buffer, int count) => GdipImageGetFrameDimensionsList(image, buffer, count);

        internal static int GetFrameCount(HandleRef image, ref Guid dimension, int[] count) => GdipImageGetFrameCount(image, ref dimension, count);

        internal static int GetPropertyItemSize(HandleRef image, int propertyId, out int size) => GdipGetPropertyItemSize(image, propertyId, out size);

        internal static int GetPropertyItem(HandleRef image, int propertyId, int size, IntPtr buffer) => GdipGetPropertyItem(image, propertyId, size, buffer);

        internal static int SelectActiveFrame(HandleRef image, ref Guid dimension, int frameIndex) => GdipImageSelectActiveFrame(image, ref dimension, frameIndex);

        internal static int CreateHBitmapFromBitmap(HandleRef bitmap, out IntPtr hbitmap, int background) => GdipCreateHBITMAPFromBitmap(bitmap, out hbitmap, background);

        [StructLayout(LayoutKind.Sequential)]
        private struct StartupInput
        {
            public int GdiplusVersion;
            public IntPtr DebugEventCallback;
            public int SuppressBackgroundThread;
            public int SuppressExternalCodecs;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct StartupOutput
        {
            public IntPtr NotificationHook;
            public IntPtr NotificationUnhook;
        }

        [DllImport("gdiplus.dll")]
        private static extern int GdiplusStartup(out IntPtr token, ref StartupInput input, out StartupOutput output);

        [DllImport("gdiplus.dll", CharSet = CharSet.Unicode)]
        private static extern int GdipLoadImageFromFile(string filename, out IntPtr image);

        [DllImport("gdiplus.dll")]
        private static extern int GdipLoadImageFromStream([MarshalAs(UnmanagedType.Interface)] IStream stream, out IntPtr image);

        [DllImport("gdiplus.dll")]
        private static extern int GdipImageForceValidation(HandleRef image);

        [DllImport("gdiplus.dll")]
        private static extern int GdipDisposeImage(HandleRef image);

        [DllImport("gdiplus.dll")]
        private static extern int GdipGetImageRawFormat(HandleRef image, ref Guid format);

        [DllImport("gdiplus.dll")]
        private static extern int GdipImageGetFrameDimensionsCount(HandleRef image, out int count);

        [DllImport("gdiplus.dll")]
        private static extern int GdipImageGetFrameDimensionsList(HandleRef image, IntPtr buffer, int count);

        [DllImport("gdiplus.dll")]
        private static extern int GdipImageGetFrameCount(HandleRef image, ref Guid dimension, int[] count);

        [DllImport("gdiplus.dll")]
        private static extern int GdipGetPropertyItemSize(HandleRef image, int propertyId, out int size);

        [DllImport("gdiplus.dll")]
        private static extern int GdipGetPropertyItem(HandleRef image, int propertyId, int size, IntPtr buffer);

        [DllImport("gdiplus.dll")]
        private static extern int GdipImageSelectActiveFrame(HandleRef image, ref Guid dimension, int frameIndex);

        [DllImport("gdiplus.dll")]
        private static extern int GdipCreateHBITMAPFromBitmap(HandleRef bitmap, out IntPtr hbitmap, int background);
    }
}
