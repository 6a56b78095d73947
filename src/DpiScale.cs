using System;
using System.Windows;
using System.Windows.Controls;

internal static class DpiScale
{
    [ThreadStatic]
    private static System.Windows.Media.Matrix scaleMatrix;
    private static readonly System.Windows.Media.MatrixTransform deviceToDip;
    private static readonly System.Windows.Media.MatrixTransform dipToDevice;
    private static readonly double dpiX;
    private static readonly double dpiY;
    static DpiScale()
    {
        IntPtr deviceContext = NativeMethods.GetDC(IntPtr.Zero);
        bool hasDeviceContext = deviceContext != IntPtr.Zero;
        if (hasDeviceContext)
        {
            DpiScale.dpiX = NativeMethods.GetDeviceCaps(deviceContext, 88);
            DpiScale.dpiY = NativeMethods.GetDeviceCaps(deviceContext, 90);
            NativeMethods.ReleaseDC(IntPtr.Zero, deviceContext);
        }
        else
        {
            DpiScale.dpiX = 96.0;
            DpiScale.dpiY = 96.0;
        }
        System.Windows.Media.Matrix toDevice = System.Windows.Media.Matrix.Identity;
        System.Windows.Media.Matrix toDip = System.Windows.Media.Matrix.Identity;
        toDevice.Scale(DpiScale.GetDpiX() / 96.0, DpiScale.GetDpiY() / 96.0);
        toDip.Scale(96.0 / DpiScale.GetDpiX(), 96.0 / DpiScale.GetDpiY());
        DpiScale.deviceToDip = new System.Windows.Media.MatrixTransform(toDip);
        DpiScale.GetDeviceToDipTransform().Freeze();
        DpiScale.dipToDevice = new System.Windows.Media.MatrixTransform(toDevice);
        DpiScale.GetDipToDeviceTransform().Freeze();
    }
    public static System.Windows.Media.MatrixTransform GetDeviceToDipTransform()
    {
        return DpiScale.deviceToDip;
    }
    public static System.Windows.Media.MatrixTransform GetDipToDeviceTransform()
    {
        return DpiScale.dipToDevice;
    }
    public static double GetDpiX()
    {
        return DpiScale.dpiX;
    }
    public static double GetDpiY()
    {
        return DpiScale.dpiY;
    }
    public static double GetDipToDeviceScaleX()
    {
        return DpiScale.GetDipToDeviceTransform().Matrix.M11;
    }
    public static double GetDipToDeviceScaleY()
    {
        return DpiScale.GetDipToDeviceTransform().Matrix.M22;
    }
    public static System.Windows.Point ScalePoint(System.Windows.Point point, double scaleX, double scaleY)
    {
        DpiScale.scaleMatrix = System.Windows.Media.Matrix.Identity;
        DpiScale.scaleMatrix.Scale(1.0 / scaleX, 1.0 / scaleY);
        return DpiScale.scaleMatrix.Transform(point);
    }
    public static System.Windows.Size ScaleSize(System.Windows.Size size, double scaleX, double scaleY)
    {
        System.Windows.Point scaled = DpiScale.ScalePoint(new System.Windows.Point(size.Width, size.Height), scaleX, scaleY);
        return new System.Windows.Size(scaled.X, scaled.Y);
    }
    public static System.Windows.Rect TransformToDevice(this System.Windows.Rect rect)
    {
        System.Windows.Rect result = rect;
        result.Transform(DpiScale.GetDipToDeviceTransform().Matrix);
        return result;
    }
    public static System.Windows.Rect TransformToDip(this System.Windows.Rect rect)
    {
        System.Windows.Rect result = rect;
        result.Transform(DpiScale.GetDeviceToDipTransform().Matrix);
        return result;
    }
    public static double RoundToPixelGrid(double value, double scale)
    {
        double result;
        if (DoubleMath.IsApproxEqual(scale, 1.0))
        {
            result = Math.Round(value);
        }
        else
        {
            result = Math.Round(value * scale) / scale;
            bool invalid = double.IsNaN(result) || double.IsInfinity(result) || DoubleMath.IsApproxEqual(result, double.MaxValue);
            if (invalid)
            {
                result = value;
            }
        }
        return result;
    }
}
