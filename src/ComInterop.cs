/*
 * Loads the native library from the system folder, binds six of its exports to cdecl delegates and
 * wraps each one as a static call returning ResultCode. Reload frees any loaded copy and then
 * loads it again. The delegates stay null until that happens, so every wrapper needs Reload to
 * have run first. A successful Initialize sets a flag that makes UnloadLibrary call Start before
 * freeing the library. Calls that pass structures copy them into unmanaged memory, which is freed
 * before the call returns.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

internal static class ComInterop
{
    /// <summary>
    /// Module handle, where zero means not loaded; LoadLib and UnloadLibrary both check it so that
    /// repeated calls do nothing.
    /// </summary>
    private static nint nativeLib;

    public static readonly string DllPath = Path.Combine(Environment.SystemDirectory, "AuraServiceLib.dll");

    /// <summary>
    /// Set only by a successful Initialize and cleared on every unload; it tells UnloadLibrary to
    /// call Start first.
    /// </summary>
    private static bool useAutoMemoryManagementAtAppLevel;

    private static InitializeNative initialize;

    private static StartNative start;

    private static QueryNative query;

    private static CreateInstanceNative createInstance;

    private static UnregisterNative unregister;

    private static RegisterNative register;

    internal static void Reload()
    {
        UnloadLibrary();
        LoadLib();
    }

    private static void LoadLib()
    {
        // An existing handle and its delegates are kept as they are, so the library is never
        // loaded twice without an unload in between.
        if (nativeLib != nint.Zero)
        {
            return;
        }

        nativeLib = NativeMethods2.LoadLibrary(DllPath);
        // Each field is bound to the export whose signature it matches; start is the library's
        // CSharpUninitialize, which UnloadLibrary calls.
        initialize = Marshal.GetDelegateForFunctionPointer<InitializeNative>(NativeMethods2.GetFunctionAddress(nativeLib, "CSharpInitialize"));
        start = Marshal.GetDelegateForFunctionPointer<StartNative>(NativeMethods2.GetFunctionAddress(nativeLib, "CSharpUninitialize"));
        query = Marshal.GetDelegateForFunctionPointer<QueryNative>(NativeMethods2.GetFunctionAddress(nativeLib, "CSharpGetResult"));
        createInstance = Marshal.GetDelegateForFunctionPointer<CreateInstanceNative>(NativeMethods2.GetFunctionAddress(nativeLib, "CSharpCreateApiHandle"));
        unregister = Marshal.GetDelegateForFunctionPointer<UnregisterNative>(NativeMethods2.GetFunctionAddress(nativeLib, "CSharpCloseApiHandle"));
        register = Marshal.GetDelegateForFunctionPointer<RegisterNative>(NativeMethods2.GetFunctionAddress(nativeLib, "CSharpCloseResultHandle"));
    }

    internal static void UnloadLibrary()
    {
        if (nativeLib == nint.Zero)
        {
            return;
        }

        // Start runs while the library is still loaded, because its delegate points into that
        // module.
        if (useAutoMemoryManagementAtAppLevel)
        {
            Start();
        }

        useAutoMemoryManagementAtAppLevel = false;

        // Unload AuraServiceLib.dll Lib
        while (NativeMethods2.FreeLibrary(nativeLib));
        // The loop above repeats FreeLibrary until it returns false; resetting the handle
        // afterwards lets a later LoadLib load the library again.
        nativeLib = nint.Zero;

        return;
    }

    internal static ResultCode Initialize()
    {
        ResultCode result = initialize();

        if (result == ResultCode.ERROR_SUCCESS)
        {
            useAutoMemoryManagementAtAppLevel = true;
        }

        return result;
    }

    internal static ResultCode Start()
    {
        return start();
    }

    internal static ResultCode QueryInfo(Guid guid, out NestedPair value)
    {
        // The buffer is sized to NestedPair, and the native call fills it. The structure is read
        // back even when the result is a failure code, and then the buffer is freed.
        nint unmanagedApiProperties = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NestedPair)));

        ResultCode result = query(guid, unmanagedApiProperties);
        value = Marshal.PtrToStructure<NestedPair>(unmanagedApiProperties);
        Marshal.FreeHGlobal(unmanagedApiProperties);

        return result;
    }

    public static Task<Guid> CreateAsync<T>(int size, T data) where T : struct
    {
        // The buffer size comes from the struct itself; the separate size argument is passed
        // unchanged to the native call.
        nint unmanagedData = Marshal.AllocHGlobal(Marshal.SizeOf(data));
        Marshal.StructureToPtr(data, unmanagedData, false);

        try
        {
            // The native call runs synchronously, so the returned task is already completed. A
            // failure throws from CreateAsync itself rather than faulting the task, and the
            // finally block frees the buffer in either case.
            return Task.FromResult(AuraCreateAPIHandle_Internal(size, unmanagedData));
        }
        finally
        {
            Marshal.FreeHGlobal(unmanagedData);
        }
    }

    private static Guid AuraCreateAPIHandle_Internal(int size, nint intPtr)
    {
        // The handle starts empty and the native call writes it through ref; any code other than
        // ERROR_SUCCESS throws with that code in the message.
        Guid handle = Guid.Empty;
        ResultCode result = CreateInstance(size, intPtr, ref handle);

        if (result != ResultCode.ERROR_SUCCESS)
        {
            throw new Exception("Error occured while processing API handle. Error code: " + result);
        }

        return handle;
    }

    internal static ResultCode CreateInstance(int size, nint data, ref Guid handle)
    {
        return createInstance(size, data, ref handle);
    }

    internal static ResultCode Unregister(Guid handle)
    {
        return unregister(handle);
    }

    internal static ResultCode Register(Guid handle)
    {
        return register(handle);
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate ResultCode CreateInstanceNative(int size, nint data, ref Guid handle);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate ResultCode UnregisterNative(Guid handle);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate ResultCode StartNative();

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate ResultCode RegisterNative(Guid handle);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate ResultCode InitializeNative();

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate ResultCode QueryNative(Guid subSystemId, nint properties);
}
