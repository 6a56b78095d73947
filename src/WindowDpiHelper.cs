/*
 * Provides Win32 and DWM helpers for WPF windows. Screen DPI and frame thickness are read once
 * through a device context and cached, and window handles are forced into existence with
 * EnsureHandle. Foreground activation and dark or Mica backdrops are applied per window. GetDpiX
 * has its own lock, while GetDpiY and GetFrameThickness share cacheFlags as both lock and flag
 * store; GetFrameThickness calls both DPI getters while holding it, which works because Monitor
 * locks are reentrant on the same thread.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Interop;
using App;
using HandyControl.Tools.Interop;

public static class WindowDpiHelper
{
	/// <summary>
	/// Bit 0 is set after the vertical DPI is read, and bit 118 marks the frame thickness as
	/// computed. The object is also the lock for both.
	/// </summary>
	private static readonly BitArray cacheFlags = new BitArray(119);

	private static bool dpiYPending = true;

	private static bool dpiXInitialized;

	private static int dpiX;

	private static int dpiY;

	private static Thickness frameThickness;

	private static readonly object dpiXLock = new object();

	public static Window GetMainWindow()
	{
		return ActiveViewLocator.ActiveWindow;
	}

	[SecurityCritical]
	[SecuritySafeCritical]
	internal static int GetDpiX()
	{
		// The check is repeated inside the lock, and the flag is set only after GetDeviceCaps
		// succeeds, so a failed GetDC throws and the next call tries again. The DC is always
		// released in the finally block.
		if (!dpiXInitialized)
		{
			lock (dpiXLock)
			{
				if (!dpiXInitialized)
				{
					IntPtr windowDC = NativeMethods.GetDC(new HandleRef(null, IntPtr.Zero));
					if (windowDC == IntPtr.Zero)
					{
						throw new Win32Exception();
					}
					try
					{
						dpiX = NativeMethods.GetDeviceCaps(new HandleRef(null, windowDC), 90);
						dpiXInitialized = true;
					}
					finally
					{
						NativeMethods.ReleaseDC(new HandleRef(null, IntPtr.Zero), new HandleRef(null, windowDC));
					}
				}
			}
		}
		return dpiX;
	}

	[SecurityCritical]
	[SecuritySafeCritical]
	internal static int GetDpiY()
	{
		if (dpiYPending)
		{
			lock (cacheFlags)
			{
				if (dpiYPending)
				{
					dpiYPending = false;
					IntPtr windowDC = NativeMethods.GetDC(new HandleRef(null, IntPtr.Zero));
					if (windowDC == IntPtr.Zero)
					{
						throw new Win32Exception();
					}
					try
					{
						dpiY = NativeMethods.GetDeviceCaps(new HandleRef(null, windowDC), 88);
						cacheFlags[0] = true;
					}
					finally
					{
						NativeMethods.ReleaseDC(new HandleRef(null, IntPtr.Zero), new HandleRef(null, windowDC));
					}
				}
			}
		}
		return dpiY;
	}

	[SecurityCritical]
	internal static Thickness GetFrameThickness()
	{
		lock (cacheFlags)
		{
			if (!cacheFlags[118])
			{
				cacheFlags[118] = true;
				// The system frame metrics are scaled by DPI over 96, so 144 DPI gives a factor of
				// 1.5, and the result is used for all four sides.
				Size size = DpiScale.ScaleSize(new Size(NativeMethods.GetSystemMetrics(InteropValues.SystemMetric.SM_CXFRAME), NativeMethods.GetSystemMetrics(InteropValues.SystemMetric.SM_CYFRAME)), (double)GetDpiY() / 96.0, (double)GetDpiX() / 96.0);
				frameThickness = new Thickness(size.Width, size.Height, size.Width, size.Height);
			}
		}
		return frameThickness;
	}

	public static Thickness GetNonClientThickness()
	{
		InteropValues.APPBARDATA appBarData = default(InteropValues.APPBARDATA);
		bool flag = NativeMethods.SHAppBarMessage(4, ref appBarData) != 0;
		IntPtr ds = NativeMethods.GetDC(IntPtr.Zero);
		// Takes the ratio of two device capabilities of the screen DC, releasing the DC before the
		// sum so it is not held.
		float num = (float)NativeMethods.GetDeviceCaps(ds, 117) / (float)NativeMethods.GetDeviceCaps(ds, 10);
		NativeMethods.ReleaseDC(IntPtr.Zero, ds);
		// Adds a uniform 4 times that ratio to every side, negated when SHAppBarMessage returns
		// nonzero; a ratio of 1.5 gives +6 or -6.
		return ThicknessHelper.Add(GetFrameThickness(), new Thickness((double)((flag ? (-4) : 4) * num)));
	}

	public static IntPtr CreateWindowHandle()
	{
		// The window is never shown, but EnsureHandle creates its HWND anyway.
		Window window = new Window();
		WindowInteropHelper obj = new WindowInteropHelper(window);
		return obj.EnsureHandle();
	}

	public static IntPtr GetWindowHandle(this Window _window)
	{
		return new WindowInteropHelper(_window).EnsureHandle();
	}

	public static HwndSource GetHwndSource(this Window _window)
	{
		return HwndSource.FromHwnd(_window.GetWindowHandle());
	}

	public static void ActivateWindow(Window _window)
	{
		WindowInteropHelper windowInteropHelper = new WindowInteropHelper(_window);
		// Attaching the foreground window's thread input to this window's thread lets Activate
		// take the foreground, and the attachment is undone right after.
		uint windowThreadId = NativeMethods.GetWindowThreadProcessId(windowInteropHelper.Handle, out uint processId);
		uint foregroundThreadId = NativeMethods.GetWindowThreadProcessId(NativeMethods.GetForegroundWindow(), out processId);
		NativeMethods.AttachThreadInput(in foregroundThreadId, in windowThreadId, true);
		_window.Show();
		_window.Activate();
		NativeMethods.AttachThreadInput(in foregroundThreadId, in windowThreadId, false);
		// Setting and then clearing Topmost raises the window in the z-order without leaving it
		// topmost; a window that is already topmost is left alone.
		if (!_window.Topmost)
		{
			_window.Topmost = true;
			_window.Topmost = false;
		}
	}

	public static void ApplyWindowStyle(this Window _window)
	{
		new WindowDragHandler(_window).AttachHandlers();
	}

	public static void ApplyWindowTheme(Window _window)
	{
		IntPtr hwnd = new WindowInteropHelper(_window).EnsureHandle();
		// Margins of -1 extend the DWM frame over the whole client area, and this applies only to
		// resizable windows.
		if (_window.ResizeMode != ResizeMode.NoResize)
		{
			NativeMethods.DwmExtendFrameIntoClientArea(hwnd, new InteropValues.Margins(-1, -1, -1, -1));
		}
		if (UserSettings.AppSettings.UseDarkMode)
		{
			NativeMethods.DwmSetWindowAttribute(hwnd, InteropValues.DwmAttribute.DWMWA_USE_IMMERSIVE_DARK_MODE, 1);
		}
		else
		{
			NativeMethods.DwmSetWindowAttribute(hwnd, InteropValues.DwmAttribute.DWMWA_USE_IMMERSIVE_DARK_MODE, 0);
		}
		// Builds 22523 and newer get the backdrop-type attribute, and older builds get the
		// Mica-effect attribute instead.
		if (Environment.OSVersion.Version.Build >= 22523)
		{
			NativeMethods.DwmSetWindowAttribute(hwnd, InteropValues.DwmAttribute.DWMWA_SYSTEMBACKDROP_TYPE, 2);
		}
		else
		{
			NativeMethods.DwmSetWindowAttribute(hwnd, InteropValues.DwmAttribute.DWMWA_MICA_EFFECT, 1);
		}
	}
}
