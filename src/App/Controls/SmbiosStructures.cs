/*
 * Declares fixed byte layouts for firmware table records, so that a block of raw table bytes can
 * be marshalled straight into a struct. Every record begins with StructureHeader. One-byte packing
 * keeps each field at a fixed byte offset, with no padding between fields. Most members are plain
 * numbers or single-byte codes that are read as stored. TemperatureProbe is the only struct here
 * that unpacks a shared byte into two values with bit masks. Nothing here reads memory; callers
 * supply the bytes and choose the struct.
 */
using System;
using System.Runtime.InteropServices;

namespace App.Controls
{
    public static partial class SmbiosStructures
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct TemperatureProbe
        {
            /// <summary>
            /// Every record in both files starts with this header, and its Length byte is what the
            /// length checks in other records compare against.
            /// </summary>
            public StructureHeader Header;
            public byte Description;
            /// <summary>
            /// Holds two values: bits 0 to 4 are the probe location and bits 5 to 7 the status,
            /// read by Location and Status below.
            /// </summary>
            private byte locationAndStatus;
            public ushort MaximumValue;
            public ushort MinimumValue;
            public ushort Resolution;
            public ushort Tolerance;
            public ushort Accuracy;
            public uint OemDefined;
            public ushort NominalValue;

            /// <summary>
            /// Masks the low five bits, giving 0 to 31; for example 0x63 yields location 3.
            /// </summary>
            public ProbeLocation Location()
                => (ProbeLocation)(locationAndStatus & 31);
            /// <summary>
            /// Shifts out the location bits and keeps three, giving 0 to 7; 0x63 (binary 011 00011)
            /// yields 3, which is Ok, while raw 0 and 7 have no named member and come back as bare
            /// numbers.
            /// </summary>
            public TemperatureStatus Status
                => (TemperatureStatus)(locationAndStatus >> 5 & 7);
            public enum TemperatureStatus : byte
            {
                /// <summary>
                /// Numbering starts at 1 and each later member is one higher, so Unknown is 2 and
                /// NonRecoverable is 6.
                /// </summary>
                Other = 1,
                Unknown,
                Ok,
                NonCritical,
                Critical,
                NonRecoverable
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct BootInformation
        {
            public StructureHeader Header;
            public BootStatus Status;
            public BootOptions Options;
            public byte Flags;
        }
        /// <summary>
        /// One-byte packing keeps fields at fixed byte offsets with no alignment gaps; every record
        /// in both files uses this setting.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct OemStrings
        {
            public StructureHeader Header;
            /// <summary>
            /// The marshaller copies exactly six inline bytes into a new array; on a
            /// default-constructed struct the field is null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            [MemberOrder(1)]
            public byte[] Values;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CacheRecord
        {
            public StructureHeader Header;
            /// <summary>
            /// Reuses the enums nested in MemoryChannel, but the frequency fields below are 64 bits
            /// wide, not 32, so from MaxFrequency on the offsets differ from that struct.
            /// </summary>
            public MemoryChannel.ChannelType Kind;
            public MemoryChannel.ChannelMode Mode;
            public MemoryChannel.ChannelState State;
            public uint PatchLevel;
            public ulong MaxFrequency;
            public ulong CurrentFrequency;
            public uint SerialNumber;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct MemoryDeviceExtended
        {
            public StructureHeader Header;
            public uint StartingAddress;
            public uint EndingAddress;
            public ushort ArrayHandle;
            public byte PartitionWidth;
            /// <summary>
            /// The 64-bit address pair follows the one-byte PartitionWidth directly, with no
            /// padding.
            /// </summary>
            public ulong ExtendedStartingAddress;
            public ulong ExtendedEndingAddress;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InactiveRecord
        {
            public StructureHeader Header;
            public byte Description;
            public byte Status;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct StructureHeader
        {
            /// <summary>
            /// The widths and order of these three fields decide where every record's own fields
            /// begin, so changing this struct shifts all of them.
            /// </summary>
            public StructureKind HeaderPrefix;
            /// <summary>
            /// Other records test this byte, for example Length &gt; 20, to decide whether their
            /// trailing fields are read.
            /// </summary>
            public byte Length;
            public short HandleValue;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct ProcessorExtended
        {
            public StructureHeader Header;
            public ushort CoreCount;
            public ushort CoreEnabled;
            public ushort ThreadCount;
            public ThreadMode Mode;
            public byte Version;
            public ushort ExtendedCoreCount;
            public ushort ExtendedThreadCount;
            public ThreadFlags Flags;
            public byte SocketType;
            public byte SocketRevision;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct GroupAssociation
        {
            public StructureHeader Header;
            public byte GroupName;

            /// <summary>
            /// Declaring this nested type adds no field, so GroupAssociation ends after GroupName;
            /// each item has to be read on its own as five packed bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct GroupItem
            {
                public byte ItemType;
                public ushort ItemHandle;
                public byte Priority;
                public byte Index;
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ConnectorInfo
        {
            public StructureHeader Header;
            public ushort Capabilities;
            public ushort SupportedModes;
            public ushort CurrentMode;
            public ushort MaxPower;
            public ushort MaxCurrent;
            public ushort MaxVoltage;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct SystemConfigOptions
        {
            public StructureHeader Header;
            public OptionKind Kind;
            public OptionState State;
            public OptionSource Source;
            /// <summary>
            /// Address is 64 bits and follows two ushorts directly, because packing adds no
            /// alignment padding.
            /// </summary>
            public uint Value;
            public ushort Index;
            public ushort Count;
            public ulong Address;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AdditionalInfo
        {
            public StructureHeader Header;
            public byte EntryCount;
            public byte EntryLength;
            public byte ReferencedOffset;
            public byte Description;
            public byte Value;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ManagementDevice
        {
            public StructureHeader Header;
            public uint StartingAddress;
            public uint EndingAddress;
            public ushort ArrayHandle;
            public ushort DeviceHandle;
            public byte RowPosition;
            public byte InterleavePosition;
            public byte InterleavedDepth;
            public ulong ExtendedStartingAddress;
            public ulong ExtendedEndingAddress;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TpmDeviceRecord
        {
            public StructureHeader Header;
            public byte Description;
            public ushort VendorId;
            public ushort MajorVersion;
            public ushort MinorVersion;
            public ushort Characteristics;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct BatteryDevice
        {
            public StructureHeader Header;
            public BatteryChemistry Chemistry;
            /// <summary>
            /// Capacity, voltage and Multiplier are each a single raw byte; nothing in this struct
            /// combines or scales them.
            /// </summary>
            public byte DesignCapacity;
            public byte DesignVoltage;
            public byte Multiplier;
            public ulong SerialNumber;
            public byte SbdsVersion;
            public byte MaximumError;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct SystemHardwareSecurity
        {
            public StructureHeader Header;
            public SecuritySettings Settings;
            public byte Location;
            public byte Usage;
            public byte Description;
            public ushort Handle;
        }
    }
}
