/*
 * Lays out more firmware table records and decodes their packed bytes into usable values. Each
 * struct is marshalled from raw bytes with one-byte packing. Public fields are read as stored,
 * while private fields are exposed only through methods. Those methods do one of three things:
 * mask and shift bit fields; switch from a short code to a wider extended field when the short one
 * holds 255 or 65535; or check Header.Length so that a record too short for a field returns a
 * fallback or null. Nested enums name the status codes these methods return, and no method keeps
 * state beyond the struct's own fields.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using static App.Controls.SmbiosStructures;

namespace App.Controls
{
    public static partial class SmbiosStructures
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ReservedRecord
        {
            public StructureHeader Header;
            public byte Description;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct MemoryChannel
        {
            public StructureHeader Header;
            public ChannelType Kind;
            public ChannelMode Mode;
            public ChannelState State;
            public uint PatchLevel;
            /// <summary>
            /// These frequencies are 32 bits wide, unlike the 64-bit pair in CacheRecord, which
            /// uses the same enum types.
            /// </summary>
            public uint MaxFrequency;
            public uint CurrentFrequency;
            public uint SerialNumber;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct CoolingDevice
        {
            public StructureHeader Header;
            public byte Description;
            /// <summary>
            /// Bits 0 to 4 give the cooling device type and bits 5 to 7 its status.
            /// </summary>
            private byte typeAndStatus;
            public ushort TemperatureProbeHandle;
            public ushort CoolingUnitGroup;
            public ushort MaximumValue;
            public ushort MinimumValue;
            public ushort Resolution;
            public uint OemDefined;
            private ushort nominalSpeed;

            public CoolingKind Type()
                => (CoolingKind)(typeAndStatus & 31);
            /// <summary>
            /// For example typeAndStatus 0x67 (binary 011 00111) gives type 7 and status 3, which
            /// is OK.
            /// </summary>
            public CoolingStatus Status
                => (CoolingStatus)(typeAndStatus >> 5 & 7);
            /// <summary>
            /// Returns the stored speed only when Length is above 20; a record of 20 bytes or fewer
            /// returns 0x8000 whatever the field holds.
            /// </summary>
            public ushort NominalSpeed()
                => Header.Length > 20 ? nominalSpeed : (ushort)0x8000;
            public enum CoolingStatus : byte
            {
                Other = 1,
                Unknown,
                OK,
                NonCritical,
                Critical,
                NonRecoverable
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct VoltageProbe
        {
            public StructureHeader Header;
            public ushort MaximumValue;
            /// <summary>
            /// Same split as in the cooling record: location in bits 0 to 4, status in bits 5 to 7.
            /// </summary>
            private byte locationAndStatus;
            public byte Resolution;
            public uint OemDefined;
            private ushort nominalValue;
            public byte Tolerance;

            public ProbeLocation Location()
                => (ProbeLocation)(locationAndStatus & 31);
            public VoltageStatus Status
                => (VoltageStatus)(locationAndStatus >> 5 & 7);
            /// <summary>
            /// Length must exceed 12 for the stored value to be returned; otherwise 0x8000 comes
            /// back.
            /// </summary>
            public ushort NominalValue()
                => Header.Length > 12 ? nominalValue : (ushort)0x8000;
            public enum VoltageStatus : byte
            {
                Other = 1,
                Unknown,
                OK,
                NonCritical,
                Critical,
                NonRecoverable
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RawRecord
        {
            public StructureHeader Header;
            public byte Description;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct BiosInformation
        {
            public StructureHeader Header;
            public byte Vendor;
            /// <summary>
            /// Bit 7 is the enabled flag and bits 0 to 5 the characteristics; neither method reads
            /// bit 6.
            /// </summary>
            private byte status;
            public byte Version;
            public byte ReleaseDate;
            public byte RomSize;
            public CharacteristicBlock Characteristics;
            public CharacteristicBlock ExtensionBlock1;
            public CharacteristicBlock ExtensionBlock2;
            public ReleaseInfo Release;
            public uint ExtendedRomSize;
            public byte SystemBiosMajor;
            public byte SystemBiosMinor;
            public byte ControllerMajor;
            public byte ControllerMinor;

            /// <summary>
            /// For example status 0x85 (binary 1000 0101) gives enabled true and characteristics 5.
            /// </summary>
            public bool IsEnabled()
                => ((status >> 7) & 1) == 1;
            public BiosCharacteristics GetCharacteristics()
                => (BiosCharacteristics)(status & 0b0011_1111);
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct OnboardDevice
        {
            public StructureHeader Header;
            public DeviceKind Kind;
            public DeviceStatus Status;
            public DeviceSpeed CurrentSpeed;
            public DeviceSpeed ConfiguredSpeed;
            public byte Description;
            public ushort SegmentGroup;
            public ushort BusNumber;
            public byte Technology;
            public byte Instance;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct PortConnector
        {
            public StructureHeader Header;
            public byte InternalReference;
            public ConnectorKind InternalConnectorType;
            public byte ExternalReference;
            public ConnectorKind ExternalConnectorType;
            public PortKind PortType;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct ProcessorInformation
        {
            public StructureHeader Header;
            public byte SocketDesignation;
            /// <summary>
            /// Bit field word read by the methods below: bits 0 to 1 Family, bit 3 HasStatus, bits
            /// 5 to 6 VoltageSetting, bit 7 IsMultiCore and bits 8 to 9 Upgrade; bits 2, 4 and 10
            /// to 15 are not read.
            /// </summary>
            public ushort Configuration;
            /// <summary>
            /// Bit 15 is the populated flag and bits 0 to 14 the core count; the methods never
            /// treat this field as a plain size.
            /// </summary>
            public ushort MaximumSize;
            public ushort InstalledSize;
            public SramTypes SupportedSramType;
            public SramTypes CurrentSramType;
            public byte Speed;
            public ErrorCorrectionKind ErrorCorrectionType;
            public CacheKind SystemCacheType;
            public AssociativityKind AssociativityType;
            public uint MaximumSize2;
            public uint InstalledSize2;
            /// <summary>
            /// For example Configuration 0x01A9 (binary 1 1010 1001) gives Upgrade 1, multicore
            /// true, voltage setting 1, HasStatus true and Family 1.
            /// </summary>
            public UpgradeKind Upgrade()
                => (UpgradeKind)(Configuration >> 8 & 3);
            public bool IsMultiCore()
                => ((Configuration >> 7) & 1) == 1;
            public VoltageKind VoltageSetting()
                => (VoltageKind)((Configuration >> 5) & 3);
            public bool HasStatus()
                => ((Configuration >> 3) & 1) == 1;
            public byte Family()
                => (byte)(Configuration & 3);
            public bool IsSocketPopulated()
                => ((MaximumSize >> 15) & 1) == 1;
            /// <summary>
            /// Masks off bit 15, so MaximumSize 0x8004 gives populated true and 4 cores.
            /// </summary>
            public ushort CoreCount()
                => (ushort)(MaximumSize & 32767);
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 11)]
        public partial struct SystemEventLog
        {
            public StructureHeader Header;
            public byte Description;
            public byte Type;
            public byte ErrorDetectingMethod;
            public byte EccCapability;
            public byte Granularity;
            public AccessMethodKind AccessMethod;
            public byte DeviceCount;
            public ushort ErrorHandle;
            public LogStatus Status;
            public byte AssetTag;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct SystemSlot
        {
            public StructureHeader Header;
            public byte Socket;
            public byte SlotType;
            public byte Instance;
            public SlotIdentifier Identifier;
            public byte State;
            public byte WayNumber;
            public byte TrappedLine;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct MemoryDeviceMapped
        {
            public StructureHeader Header;
            public byte Reserved;
            public byte ExtendedErrorInfo;
            public ushort ErrorAddress;
            public ushort FirstAddress;
            public ushort SecondAddress;
            public ushort MemoryArrayMappedAddress;
            public ushort RowPosition;
            public uint StartingAddress;
            public ushort InterleaveDepth;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct EntryPointInfo
        {
            public StructureHeader Header;
            public byte Reserved;
            public ushort TableLength;
            public ushort TableAddress;
            public ushort StructureCount;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [ByteFlag(1)]
        public partial struct MemoryDevice
        {
            public StructureHeader Header;
            public byte FormFactor;
            public byte DeviceSet;
            public ushort TypeDetail;
            public byte Rank;
            /// <summary>
            /// Holds a size code; the value 255 switches Size and SizeUnit over to extendedSize.
            /// </summary>
            private byte sizeCode;
            public MemoryTechnology Technology;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Attributes;
            private byte firmwareMajor;
            private byte firmwareMinor;
            private byte configuredMajor;
            private byte configuredMinor;
            private ushort extendedSize;

            /// <summary>
            /// A code other than 255 gives the code plus 64, in kilobyte units, so 0 gives 64; with
            /// 255 the low 14 bits of extendedSize are the size, so 0x4010 gives 16.
            /// </summary>
            public uint Size()
                => sizeCode != 255 ? (uint)(sizeCode + 64) : (uint)(extendedSize & 16383);
            /// <summary>
            /// With code 255 the unit comes from bits 14 to 15 of extendedSize, so 0x4010 gives 1,
            /// which is Gb; those two bits yield 0 to 3, and only 0 and 1 match a member.
            /// </summary>
            public MemorySizeUnit SizeUnit()
                => sizeCode != 255 ? MemorySizeUnit.Kb : (MemorySizeUnit)(extendedSize >> 14 & 3);
            /// <summary>
            /// A record of 20 bytes or fewer gives null instead of reading these bytes.
            /// </summary>
            public Version FirmwareVersion()
                => Header.Length > 20 ? new Version(firmwareMajor, firmwareMinor) : null;
            /// <summary>
            /// Also null when either byte is 255, so a version with only one part set is never
            /// returned.
            /// </summary>
            public Version ConfiguredVersion()
                => Header.Length <= 20 || configuredMajor == 255 || configuredMinor == 255
                    ? null
                    : new Version(configuredMajor, configuredMinor);
            public enum MemorySizeUnit : byte
            {
                /// <summary>
                /// Kb is 7, outside the 0 to 3 range the extended unit bits produce, so it can only
                /// come from the short-code path.
                /// </summary>
                Mb = 0,
                Gb = 1,
                Kb = 7
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct SystemUuidInformation
        {
            public StructureHeader Header;
            public byte Manufacturer;
            public byte ProductName;
            public byte Version;
            public byte SerialNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            [MemberOrder(1)]
            private byte[] uuid;
            public WakeUpKind WakeUpType;
            public byte SkuNumber;
            public byte Family;

            /// <summary>
            /// Requires Length above 8, then builds the Guid with .NET's byte-array constructor,
            /// which reads the first three groups little-endian, so the string form differs from
            /// the raw byte order; a null array makes the constructor throw.
            /// </summary>
            public Guid? Uuid()
                => Header.Length > 8 ? new Guid(uuid) : null;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TableEntry
        {
            public StructureHeader Header;

            /// <summary>
            /// Subtracts the 4 header bytes and halves the rest, so Length 12 gives 4; the
            /// subtraction is done as int, so a Length below 4 goes negative and wraps to a very
            /// large uint before halving.
            /// </summary>
            public uint DataLength()
                => (uint)(Header.Length - 4) / 2u;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct CacheInformation
        {
            public StructureHeader Header;
            public byte SocketDesignation;
            public ModeKind Mode;
            public LocationKind Location;
            public GranularityKind Granularity;
            public SpeedKind SpeedType;
            public ushort MaximumSize;
            public SramKind SramType;
            public ErrorCorrectionKind ErrorCorrection;
            public ushort InstalledSize;
            public byte Speed;
            /// <summary>
            /// Bits 3 to 6 are the level and bits 0 to 2 the associativity; bit 7 is not read.
            /// </summary>
            public byte Configuration;
            public byte SystemCacheType;
            public byte AssociativityType;

            /// <summary>
            /// For example Configuration 0x1A (binary 0001 1010) gives level 3 and associativity 2.
            /// </summary>
            public int Level()
                => Configuration >> 3 & 15;
            public int Associativity()
                => Configuration & 7;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct BaseboardInformation
        {
            public StructureHeader Header;
            public byte Manufacturer;
            /// <summary>
            /// IsHosting reads bit 7 and GetFeatures reads bits 0 to 5.
            /// </summary>
            private byte features;
            public byte LocationInChassis;
            public ushort ChassisHandle;
            public byte BoardType;
            /// <summary>
            /// Bits 0 to 1 give ObjectKind and bits 3 to 7 ObjectCount, with bit 2 not read; for
            /// example 0x2A gives kind 2 and count 5.
            /// </summary>
            private byte objectInfo;

            public bool IsHosting()
                => ((features >> 7) & 1) == 1;
            public BoardFeatures GetFeatures()
                => (BoardFeatures)(features & 63);
            public byte ObjectKind()
                => (byte)(objectInfo & 3);
            public byte ObjectCount()
                => (byte)(objectInfo >> 3 & 31);
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct DirectoryEntry
        {
            public StructureHeader Header;
            public byte Name;
            public byte Extension;
            public byte Attributes;
            public byte CaseFlags;
            public byte CreationTimeFine;
            public EntryKind Kind;
            public ushort CreationTime;
            public ushort CreationDate;
            public byte AccessFlags;
            public byte Reserved;
            public ushort ModifiedTime;
            /// <summary>
            /// Packed date word: day in bits 0 to 4, month in bits 5 to 8, and years since 1980 in
            /// bits 9 to 15.
            /// </summary>
            private ushort modifiedDate;
            public byte StartClusterLow;
            public byte StartClusterHigh;
            public uint FileSize;

            public DateTime? DateValue()
            {
                // Zero means no date and returns null, so the DateTime constructor never sees day
                // 0 and month 0.
                if (modifiedDate == 0)
                    return null;
                byte day = (byte)(modifiedDate & 31);
                byte month = (byte)(modifiedDate >> 5 & 15);
                // For example 0x0221 gives day 1, month 1 and year field 1, so 1981; a nonzero
                // word whose day or month is 0, whose month is above 12, or whose day is past the
                // month's end makes the DateTime constructor throw ArgumentOutOfRangeException.
                return new DateTime((modifiedDate >> 9 & 127) + 1980, month, day);
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct MemoryController
        {
            public StructureHeader Header;
            public ushort PhysicalArrayHandle;
            public ushort ErrorInfoHandle;
            public ushort TotalWidth;
            public ushort DataWidth;
            /// <summary>
            /// IsValid reads bit 15, while Capacity returns the whole 16-bit value, so the two
            /// methods read this field differently.
            /// </summary>
            private ushort size;
            public FormFactorKind FormFactor;
            public byte DeviceSet;
            public byte DeviceLocator;
            public byte BankLocator;
            public MemoryKind MemoryType;
            public TypeDetailFlags TypeDetail;
            public ushort Speed;
            public byte Manufacturer;
            public byte SerialNumber;
            public byte AssetTag;
            public byte PartNumber;
            private byte attributes;
            private uint extendedSize;
            public ushort ConfiguredSpeed;
            public ushort MinimumVoltage;
            public ushort MaximumVoltage;
            public ushort ConfiguredVoltage;
            public TechnologyKind Technology;
            public OperatingModeFlags OperatingModes;
            public byte FirmwareVersion;
            public ushort ModuleManufacturerId;
            public ushort ModuleProductId;
            public ushort SubsystemManufacturerId;
            public ushort SubsystemProductId;
            public ulong NonVolatileSize;
            public ulong VolatileSize;
            public ulong CacheSize;
            public ulong LogicalSize;
            public uint ExtendedSpeed;
            public uint ExtendedConfiguredSpeed;

            public bool IsValid()
                => ((size >> 15) & 1) == 1;
            /// <summary>
            /// Zero gives null; any other value keeps only its low three bits, so 0x08 yields 0,
            /// not null.
            /// </summary>
            public byte? Index()
                => attributes > 0 ? (byte)(attributes & 7) : null;
            /// <summary>
            /// 0 stays 0, 65535 hands over to the 32-bit extendedSize, and any other value is
            /// returned as stored; for example 0x0400 gives 1024.
            /// </summary>
            public uint Capacity()
                => size == 0 ? 0u : size == 65535 ? extendedSize : size;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct SystemChassis
        {
            public StructureHeader Header;
            public byte Manufacturer;
            public byte Version;
            public byte SerialNumber;
            public byte AssetTag;
            public byte BootUpState;
            public byte PowerSupplyState;
            public byte ElementCount;
            public byte ElementLength;
            public ushort OemDefined;
            /// <summary>
            /// Bit field word: bit 0 lock, bit 1 power cord, bit 2 tray, bits 3 to 6 chassis type,
            /// bits 7 to 9 security and bits 10 to 13 thermal; bits 14 and 15 are not read.
            /// </summary>
            private ushort flags;
            public ushort Height;
            public ushort PowerCordCount;
            public ushort SkuNumber;

            public bool HasLock()
                => (flags & 1) == 1;
            public bool HasPowerCord()
                => ((flags >> 1) & 1) == 1;
            public bool HasTrayPresent()
                => ((flags >> 2) & 1) == 1;
            /// <summary>
            /// For example flags 0x0C9B gives lock true, power cord true, tray false, chassis type
            /// 3, security 1 and thermal 3.
            /// </summary>
            public ChassisKind ChassisType()
                => (ChassisKind)(flags >> 3 & 15);
            public SecurityState SecurityStatus()
                => (SecurityState)(flags >> 7 & 7);
            public ThermalState ThermalStatus()
                => (ThermalState)(flags >> 10 & 15);
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PowerSupplyFlags
        {
            public StructureHeader Header;
            public byte PowerUnitGroup;
            /// <summary>
            /// Bit 0 gives IsPresent and bit 1 IsFailed; the other bits are not read.
            /// </summary>
            private byte characteristics;

            public bool IsPresent()
                => (characteristics & 1) == 1;
            public bool IsFailed()
                => ((characteristics >> 1) & 1) == 1;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        [ByteFlag(1)]
        public struct SmbiosVersion
        {
            public byte CallingMethod;
            public byte MajorVersion;
            public byte MinorVersion;
            public byte DmiRevision;
            public uint Revision;

            /// <summary>
            /// Uses only the major and minor bytes, so 3 and 4 give 3.4; DmiRevision and Revision
            /// are left out.
            /// </summary>
            public Version ToVersion()
                => new Version(MajorVersion, MinorVersion);
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct ProcessorRecord
        {
            public StructureHeader Header;
            public byte SocketDesignation;
            public ProcessorKind ProcessorType;
            /// <summary>
            /// Low family byte; the value 255 makes Family combine it with familyHigh.
            /// </summary>
            private byte family;
            public byte Manufacturer;
            public ulong ProcessorId;
            public byte Version;
            public VoltageCapabilities VoltageCapability;
            public ushort ExternalClock;
            public ushort MaxSpeedMhz;
            public ushort CurrentSpeedMhz;
            private byte status;
            public UpgradeKind Upgrade;
            public ushort L1CacheHandle;
            public ushort L2CacheHandle;
            public ushort L3CacheHandle;
            public byte SerialNumber;
            public byte AssetTag;
            public byte PartNumber;
            public byte CurrentSpeedCode;
            private byte voltageCode;
            private byte maxSpeedCode;
            public ProcessorCharacteristics Characteristics;
            private ushort familyHigh;
            public ushort CurrentSpeedExtended;
            private ushort voltageExtended;
            private ushort maxSpeedExtended;

            /// <summary>
            /// Values up to 254 are returned as they are; 255 gives familyHigh shifted up eight
            /// bits plus 255, so familyHigh 1 yields 511, and the sum is cut to 16 bits.
            /// </summary>
            public ProcessorFamily Family()
                => (ProcessorFamily)(ushort)(family <= 254 ? family : (familyHigh << 8) + family);
            /// <summary>
            /// Keeps only bits 0 to 1, so the result is at most Unknown | CpuEnabled, and the other
            /// members never come from this property.
            /// </summary>
            public ProcessorStatusFlags Status
                => (ProcessorStatusFlags)(status & 3);
            /// <summary>
            /// Bit 6 has the same value as CpuSocketPopulated, but Status masks it away, so this
            /// method is the only reader of that bit.
            /// </summary>
            public bool IsSocketPopulated()
                => ((status >> 6) & 1) == 1;
            /// <summary>
            /// A code of 255 switches to the 16-bit extended field; otherwise the one-byte code is
            /// the result, and CurrentSpeed and Voltage follow the same rule.
            /// </summary>
            public uint MaxSpeed()
                => maxSpeedCode == 255 ? maxSpeedExtended : maxSpeedCode;
            public ushort CurrentSpeed()
                => CurrentSpeedCode == 255 ? CurrentSpeedExtended : CurrentSpeedCode;
            public ushort Voltage()
                => voltageCode == 255 ? voltageExtended : voltageCode;

            [Flags]
            public enum ProcessorStatusFlags : byte
            {
                Unknown = 1 << 0,
                CpuEnabled = 1 << 1,
                CpuDisabledByUser = 1 << 2,
                CpuDisabledByBios = 1 << 3,
                CpuIdle = 1 << 4,
                CpuSocketPopulated = 1 << 6
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct SystemPowerControls
        {
            public StructureHeader Header;
            /// <summary>
            /// Holds four 2-bit fields, from the low bits up: power-on, reset, power warning and
            /// thermal.
            /// </summary>
            private byte states;

            public ControlState PowerOnState()
                => (ControlState)(states & 3);
            public ControlState ResetState()
                => (ControlState)(states >> 2 & 3);
            public ControlState PowerWarningState()
                => (ControlState)(states >> 4 & 3);
            /// <summary>
            /// For example states 0xE4 (binary 11 10 01 00) gives power-on 0, reset 1, power
            /// warning 2 and thermal 3.
            /// </summary>
            public ControlState ThermalState()
                => (ControlState)(states >> 6 & 3);
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BatteryInformation
        {
            public StructureHeader Header;
            public byte Location;
            public byte Manufacturer;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
            [MemberOrder(1)]
            private byte[] details;
            public byte OemSpecific;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public partial struct SystemPowerSupply
        {
            public StructureHeader Header;
            public byte PowerUnitGroup;
            public SupplyCharacteristics Characteristics;
            public uint MaxCapacity;
            public VoltageRange InputRange;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PortInformation
        {
            public StructureHeader Header;
            public byte InternalReference;
            public byte ExternalReference;
            public ushort PortHandle;
        }
    }
}
