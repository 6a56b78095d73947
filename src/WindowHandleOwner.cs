using System;
using System.Runtime.InteropServices;
using HandyControl.Tools.Interop;

public abstract class WindowHandleOwner : DisposableEventSource
{
    private const int GwlWndProc = -4;

    private IntPtr _handle;
    private ushort _classAtom;
    private Delegate _wndProcDelegate;
    private bool _canCreate = true;

    protected WindowHandleOwner()
    {
    }

    protected abstract IntPtr CreateHandle();

    protected ushort GetClassAtom()
    {
        if (_classAtom == 0)
        {
            _classAtom = CreateClassAtom();
        }
        return _classAtom;
    }

    public IntPtr GetHandle()
    {
        EnsureCreated();
        return _handle;
    }

    protected virtual bool NeedsWndProcHook()
    {
        return false;
    }

    protected virtual ushort CreateClassAtom()
    {
        return RegisterWindowClass(Guid.NewGuid().ToString());
    }

    protected virtual void UnregisterWindowClass()
    {
        if (_classAtom != 0)
        {
            IntPtr moduleHandle = NativeMethods.GetModuleHandle(null);
            NativeMethods.UnregisterClass(new IntPtr(_classAtom), moduleHandle);
            _classAtom = 0;
        }
    }

    protected ushort RegisterWindowClass(string className)
    {
        var wndProc = new InteropValues.WndProc(WndProc);
        _wndProcDelegate = wndProc;

        var windowClass = default(InteropValues.WNDCLASS);
        windowClass.cbClsExtra = 0;
        windowClass.cbWndExtra = 0;
        windowClass.hIcon = IntPtr.Zero;
        windowClass.hCursor = IntPtr.Zero;
        windowClass.hbrBackground = IntPtr.Zero;
        windowClass.lpfnWndProc = wndProc;
        windowClass.lpszClassName = className;
        windowClass.lpszMenuName = null;
        windowClass.style = 0u;
        return NativeMethods.RegisterClass(ref windowClass);
    }

    private void HookWndProc()
    {
        _wndProcDelegate = new InteropValues.WndProc(WndProc);
        NativeMethods.SetWindowLong(_handle, GwlWndProc, Marshal.GetFunctionPointerForDelegate(_wndProcDelegate));
    }

    protected virtual void DestroyHandle()
    {
        if (_handle != IntPtr.Zero)
        {
            NativeMethods.DestroyWindow(_handle);
            _handle = IntPtr.Zero;
        }
    }

    protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
    {
        return NativeMethods.DefWindowProc(hwnd, msg, wParam, lParam);
    }

    public void EnsureCreated()
    {
        if (_handle == IntPtr.Zero)
        {
            if (!_canCreate)
            {
                return;
            }
            _canCreate = false;
            _handle = CreateHandle();
            if (NeedsWndProcHook())
            {
                HookWndProc();
            }
        }
    }

    protected override void OnDisposed()
    {
        _canCreate = false;
        DestroyHandle();
        UnregisterWindowClass();
    }
}
