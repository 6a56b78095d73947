/// <summary>
/// The kind of lighting device that the native library reports for a device id (the first field
/// of the device information that ComInterop.QueryInfo reads).
/// </summary>
internal enum PairOrigin
{
}
