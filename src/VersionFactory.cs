/*
 * Turns a USB binary-coded-decimal release number (bcdDevice, 0xJJMN) into a Version: JJ is the
 * major version, M the minor and N the build, so 0x0123 gives 1.2.3.
 */
using System;

internal static class VersionFactory
{
    public static Version FromPacked(int bcd)
    {
        int major = ((bcd >> 12) & 0xF) * 10 + ((bcd >> 8) & 0xF);
        int minor = (bcd >> 4) & 0xF;
        int build = bcd & 0xF;
        return new Version(major, minor, build);
    }
}
