/*
 * The MessageHub of this machine's HID devices, over the HidSharp library. The keys are the device
 * paths of the current list; a path resolves to a HidDeviceEntry of the device read with that list.
 * A change of HidSharp's device list is passed on as ItemProvider2's change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HidSharp;

internal sealed class HidDeviceHub : MessageHub
{
    private Dictionary<string, HidDevice> devices = new Dictionary<string, HidDevice>();

    public HidDeviceHub()
    {
        DeviceList.Local.Changed += OnDeviceListChanged;
    }

    private void OnDeviceListChanged(object sender, DeviceListChangedEventArgs e)
    {
        ItemProvider2.GetInstance().RaiseChanged();
    }

    /// <summary>
    /// Runs under MessageHub's refresh lock; the resolvers only read the map made here.
    /// </summary>
    protected override object[] GetKeys()
    {
        Dictionary<string, HidDevice> current = new Dictionary<string, HidDevice>(StringComparer.Ordinal);
        foreach (HidDevice device in DeviceList.Local.GetHidDevices())
        {
            current[device.DevicePath] = device;
        }
        devices = current;
        return current.Keys.ToArray<object>();
    }

    protected override bool TryResolve(object key, out TrackedLoader loader)
    {
        HidDevice device;
        if (key is string path && devices.TryGetValue(path, out device))
        {
            loader = new HidDeviceEntry(device);
            return true;
        }
        loader = null;
        return false;
    }

    public override string DescribeSource()
    {
        return "HID devices (HidSharp)";
    }

    public override bool HasPendingWork()
    {
        return DeviceList.Local.AreDriversBeingInstalled;
    }

    /// <summary>
    /// HidSharp reaches HID devices on Windows, Linux and macOS.
    /// </summary>
    public override bool SupportsReplay()
    {
        return OperatingSystem.IsWindows() || OperatingSystem.IsLinux() || OperatingSystem.IsMacOS();
    }
}
