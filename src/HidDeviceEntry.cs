/*
 * One HID device of the backend's list as a ComponentInfo, over the HidSharp library. The abstract
 * facts map as ComponentInfo's callers read them: ToString prints the three texts followed by
 * Attributes, Revision and the version from PackedVersion, and ComponentMatcher compares vendor id,
 * product id, release number and serial number; so Name/Description/Company are manufacturer,
 * product name and serial number, Attributes/Revision/PackedVersion are vendor id, product id and the
 * BCD release number, and Major/Minor/BuildVersion are the longest input, output and feature
 * report (ByteStreamBase.ReadAllBytes sizes its buffer by the first).
 */
using HidSharp;

internal sealed class HidDeviceEntry : ComponentInfo
{
    private readonly HidDevice device;

    public HidDeviceEntry(HidDevice device)
    {
        this.device = device;
    }

    public override string Name() => device.GetManufacturer();
    public override string Description() => device.GetProductName();
    public override string Company() => device.GetSerialNumber();
    public override int MajorVersion() => device.GetMaxInputReportLength();
    public override int MinorVersion() => device.GetMaxOutputReportLength();
    public override int BuildVersion() => device.GetMaxFeatureReportLength();
    public override int Revision() => device.ProductID;
    public override int PackedVersion() => device.ReleaseNumberBcd;
    public override int Attributes() => device.VendorID;

    public override byte[] GetHashValue()
    {
        return device.GetRawReportDescriptor();
    }

    public override string[] GetDependencies()
    {
        return device.GetSerialPorts();
    }

    /// <summary>
    /// The device path names the device for the exclusive-use lock.
    /// </summary>
    public override string GetTrackingName()
    {
        return device.DevicePath;
    }

    protected override NotifyingStream CreateResult(PropertyBag bag)
    {
        return new HidReportStream(this, device.Open());
    }
}
