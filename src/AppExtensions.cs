/*
 * Small helpers for a desktop app, called independently and sharing no state. They cover reading
 * JSON from byte arrays, moving list items, fitting or centring WPF windows by mixing WPF device
 * transforms with native monitor lookups, streaming an HTTP body into a stream while reporting
 * percent progress, trimming bytes, joining exception chains into text and formatting brush
 * colours. KeepWindowOnScreen relies on CenterWindow, and DownloadFileAsync relies on
 * CopyToWithProgressAsync for its progress path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using HandyControl.Tools.Interop;

internal static class AppExtensions
{
    /// <summary>
    /// Only JsonException is caught, so malformed JSON yields default(T), while other failures such
    /// as an unsupported type still throw. A JSON literal null also yields default(T), so callers
    /// cannot tell the two cases apart.
    /// </summary>
    public static T? TryDeserialize<T>(byte[] bytes, JsonSerializerOptions options)
    {
        try
        {
            return JsonSerializer.Deserialize<T>(bytes, options);
        }
        catch (JsonException)
        {
        }

        return default(T);
    }

    /// <summary>
    /// Unlike TryDeserialize, every serializer exception reaches the caller.
    /// </summary>
    public static T Deserialize<T>(byte[] bytes, JsonSerializerOptions options)
    {
        return JsonSerializer.Deserialize<T>(bytes, options);
    }

    /// <summary>
    /// The index is applied after removal: moving a in [a,b,c] to 2 gives [b,c] and then [b,c,a].
    /// Only the first equal element is removed, and an item not in the list is still inserted. An
    /// index past the shortened list's count throws on Insert.
    /// </summary>
    public static void MoveItem<T>(this List<T> list, T item, int index)
    {
        list.Remove(item);
        list.Insert(index, item);
    }

    public static void KeepWindowOnScreen(this Window window)
    {
        // The window must already have a presentation source, because its composition target is
        // read without a null check.
        var visual = PresentationSource.FromVisual(window);
        var transformToDevice = visual.CompositionTarget.TransformToDevice;
        var scaleFactor = transformToDevice.M11;
        var screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(window).Handle);
        var workingArea = screen.WorkingArea;

        // The working area is in device pixels and is divided by the horizontal scale to match
        // window coordinates in device-independent units, so at scale 1.5 a 2880x1620 area becomes
        // 1920x1080.
        var screenBounds = new Rect(workingArea.Left / scaleFactor, workingArea.Top / scaleFactor,
            workingArea.Width / scaleFactor, workingArea.Height / scaleFactor);

        var bounds1 = new Rect(window.Left, window.Top, window.Width, window.Height);
        var bounds2 = Rect.Intersect(bounds1, screenBounds);

        // The window fits only when the intersection is as large as the window itself; an empty
        // intersection fails this test.
        if (bounds2.Width >= bounds1.Width && bounds2.Height >= bounds1.Height)
        {
            return;
        }

        // There are up to three attempts, each tested the same way: the current position, then
        // centred, then centred at minimum size.
        window.CenterWindow();

        bounds1 = new Rect(window.Left, window.Top, window.Width, window.Height);
        bounds2 = Rect.Intersect(bounds1, screenBounds);

        if (bounds2.Width >= bounds1.Width && bounds2.Height >= bounds1.Height)
        {
            return;
        }

        window.Height = window.MinHeight;
        window.Width = window.MinWidth;

        window.CenterWindow();

        bounds1 = new Rect(window.Left, window.Top, window.Width, window.Height);
        bounds2 = Rect.Intersect(bounds1, screenBounds);

        if (bounds2.Width >= bounds1.Width && bounds2.Height >= bounds1.Height)
        {
            return;
        }

        // Last resort: the working area's left and top coordinates are assigned unchanged.
        window.Left = workingArea.Left;
        window.Top = workingArea.Top;
    }

    public static void ShowAndActivateWindow(this Window window)
    {
        // Show runs before the state is reset, so a hidden or minimized window becomes visible in
        // normal state before activation.
        if (window.WindowState == WindowState.Minimized || window.Visibility != Visibility.Visible)
        {
            window.Show();
            window.WindowState = WindowState.Normal;
        }

        window.Activate();
        // Toggling Topmost raises the window above others without leaving it pinned on top.
        window.Topmost = true;
        window.Topmost = false;
        window.Focus();
    }

    private static nint GetMonitorUnderCursor()
    {
        var point = default(InteropValues.POINT);
        // If this call reports failure, both point fields are zeroed so the next call still
        // receives a defined point.
        if (!NativeMethods.GetCursorPos(out point))
        {
            point.X = 0;
            point.Y = 0;
        }

        return NativeMethods.MonitorFromPoint(point, 2);
    }

    private static InteropValues.RECT GetMonitorRect(nint monitor)
    {
        // The struct's marshalled size is stored in it before being passed by reference to the
        // native call.
        var monitorInfo = new InteropValues.MONITORINFO
        {
            cbSize = (uint)Marshal.SizeOf(typeof(InteropValues.MONITORINFO))
        };

        NativeMethods.GetMonitorInfo(monitor, ref monitorInfo);

        return monitorInfo.rcMonitor;
    }

    private static void CenterInMonitor(nint monitor, Size size, ref double x, ref double y)
    {
        var monitorRect = GetMonitorRect(monitor);
        double num1 = monitorRect.Right - monitorRect.Left;
        double num2 = monitorRect.Bottom - monitorRect.Top;
        // The size is centred in the rectangle: with Left 1920, width 2560 and a size width of
        // 1000, x = 1920 + (2560 − 1000) / 2 = 2700.
        x = monitorRect.Left + (num1 - size.Width) / 2.0;
        y = monitorRect.Top + (num2 - size.Height) / 2.0;
    }

    public static void CenterWindow(this Window window)
    {
        var taskBarLocation = GetMonitorUnderCursor();
        // When the lookup returns a zero handle the window is left where it is.
        if (taskBarLocation != IntPtr.Zero)
        {
            NativeMethods.GetWindowRect(new WindowInteropHelper(window).Handle, out var windowRect);
            double x = windowRect.Left;
            double y = windowRect.Top;
            var source1 = PresentationSource.FromVisual(window);
            var matrix = source1.CompositionTarget.TransformToDevice;
            var actualWidth = window.ActualWidth;
            var actualHeight = window.ActualHeight;
            // The actual size is converted to device pixels so it matches the units of the native
            // monitor rectangle.
            var vector = matrix.Transform(new Point(actualWidth, actualHeight));

            CenterInMonitor(taskBarLocation, new Size(vector.X, vector.Y), ref x, ref y);

            var location = source1.CompositionTarget.TransformFromDevice.Transform(new Point(x, y));
            window.Left = location.X;
            window.Top = location.Y;
        }
    }

    public static async Task DownloadFileAsync(this HttpClient httpClient, string requestUri, Stream destination,
        IProgress<float>? progress, CancellationToken cancellationToken)
    {
        // Reading only the headers lets the body be streamed and the content length be known
        // before copying.
        using var response =
            await httpClient.GetAsync(requestUri, HttpCompletionOption.ResponseHeadersRead);
        response.EnsureSuccessStatusCode();
        long? contentLength = response.Content.Headers.ContentLength;
        using (var source = await response.Content.ReadAsStreamAsync())
        {
            // Without a listener or a known length there is no percentage to compute, so a plain
            // copy is used.
            if (progress == null || !contentLength.HasValue)
            {
                await source.CopyToAsync(destination);
            }
            else
            {
                var byteProgress = new Progress<long>(bytesRead =>
                    progress.Report((float)bytesRead / contentLength.Value * 100f));
                await source.CopyToWithProgressAsync(destination, 81920, byteProgress, cancellationToken);
                // A final 100 is always reported after a copy with progress.
                progress.Report(value: 100f);
            }
        }
    }

    private static async Task CopyToWithProgressAsync(this Stream source, Stream destination, int bufferSize,
        IProgress<long>? progress,
        CancellationToken cancellationToken)
    {
        if (!source.CanRead)
        {
            throw new ArgumentException(message: "Has to be readable", nameof(source));
        }

        if (!destination.CanWrite)
        {
            throw new ArgumentException(message: "Has to be writable", nameof(destination));
        }

        // A size of zero passes this check and gives an empty buffer, so the first read returns 0
        // and nothing is copied.
        if (bufferSize < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(bufferSize));
        }

        var buffer = new byte[bufferSize];
        long totalBytesRead = 0;
        int num;
        while ((num = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false)) !=
               0)
        {
            await destination.WriteAsync(buffer, 0, num, cancellationToken).ConfigureAwait(false);
            totalBytesRead += num;
            // The running total is reported, not the chunk size.
            progress?.Report(totalBytesRead);
        }
    }

    public static byte[] TrimBytes(this byte[] bytes, byte trimByte)
    {
        // Leading and trailing runs are removed and a new array is returned: [0,0,5,0,7,0] trimmed
        // of 0 gives [5,0,7].
        return bytes.AsSpan().Trim(trimByte).ToArray();
    }

    public static string JoinExceptionMessages(this Exception ex)
    {
        // Blank messages are dropped before conversion, and the remaining texts keep depth-first
        // order.
        var strArray = ex.FlattenExceptions().Where(e => !string.IsNullOrWhiteSpace(e.Message))
            .Select(e => e.Message.Trim());
        return string.Join(Environment.NewLine, strArray);
    }

    private static IEnumerable<Exception> FlattenExceptions(this Exception ex)
    {
        yield return ex;

        // For an AggregateException only InnerExceptions are walked, because its InnerException is
        // the first of them and would otherwise appear twice.
        if (ex is AggregateException aggregateException)
        {
            foreach (var innerException in aggregateException
                         .InnerExceptions
                         .SelectMany(inner => inner.FlattenExceptions()))
            {
                yield return innerException;
            }

            yield break;
        }

        if (ex.InnerException == null)
        {
            yield break;
        }

        foreach (var innerException in ex.InnerException.FlattenExceptions())
        {
            yield return innerException;
        }
    }

    public static string ToHexString(this SolidColorBrush solidColorBrush)
    {
        // Red, green and blue are each written as two uppercase hex digits after a fixed prefix,
        // with alpha omitted, so (255,128,0) gives the prefix followed by FF8000.
        return
            $"{ResourceStringTable.GetString(105011165)}{solidColorBrush.Color.R:X2}{solidColorBrush.Color.G:X2}{solidColorBrush.Color.B:X2}";
    }
}
