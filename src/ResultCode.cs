/// <summary>
/// The result of a call into a lighting library: a Win32 error code, ERROR_SUCCESS when the call
/// worked.
/// </summary>
public enum ResultCode
{
    ERROR_SUCCESS = 0,
    ERROR_DEVICE_NOT_CONNECTED = 1167
}
