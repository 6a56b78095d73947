/*
 * Which kinds of item a provider query asks for. The HID device list is the only kind the backend
 * tracks, and the lighting entries are those same HID items, so ImportedLights names the Tracked
 * bit; Default asks for every kind there is.
 */
using System;

[Flags]
public enum ItemFlags
{
    Tracked = 1,
    ImportedLights = Tracked,
    Default = Tracked
}
