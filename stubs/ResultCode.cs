/*
 * Stand-in for the return code of the ASUS Aura SDK's C# entry points (AuraServiceLib.dll, which
 * ComInterop loads from the system folder). The SDK's own list of codes is not to be had here;
 * only the code the program tests for is named. Any other value the library returns stays a plain
 * number, which Enum.GetName turns into null.
 */
internal enum ResultCode
{
    ERROR_SUCCESS = 0
}
