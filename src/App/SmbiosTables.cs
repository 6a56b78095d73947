/*
 * Describes, as byte-for-byte packed structs nested in one static class, the records of the
 * firmware's hardware table, each opening with a SmbiosHeader whose Length tells how many bytes
 * that record really carries. Sequential layout with Pack = 1 places every field at the next byte
 * with no padding, so raw table bytes can be marshalled straight onto a struct in declaration
 * order. Private raw fields hold packed bit fields, and small getters mask and shift them into
 * flags, enum values, sizes, versions and a date. Several getters first compare Header.Length with
 * a fixed threshold and return null or a fixed value when the record is too short for the field
 * they read.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace App {
	public static partial class SmbiosTables
	{
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct BiosInformation
		{
			/// <summary>
			/// Every record below opens with this header, and its Length is what the getters test
			/// before reading trailing fields.
			/// </summary>
			public SmbiosHeader Header;

			public byte Vendor;

			public byte Version;

			public byte SegmentLow;

			public byte SegmentHigh;

			public byte RomSize;

			public BiosFeatures Characteristics;

			public ushort ExtensionByte1;

			public ushort ExtensionByte2;

			public byte MajorRelease;

			public byte MinorRelease;

			public ushort ExtendedRomSize;

			/// <summary>
			/// Packed date with the day in bits 0-4, the month in bits 5-8 and years after 1980 in
			/// bits 9-15. It is read only through GetReleaseDate.
			/// </summary>
			private ushort releaseDateRaw;

			public byte EmbeddedMinor;

			public byte Reserved;

			public uint ExtraFlags;

			/// <summary>
			/// Zero means no date and yields null. A nonzero value whose month or day field is 0,
			/// whose month exceeds 12, or whose day exceeds that month's length makes the DateTime
			/// constructor throw ArgumentOutOfRangeException instead of returning null.
			/// </summary>
			public DateTime? GetReleaseDate()
			{
				if (releaseDateRaw == 0)
				{
					return null;
				}
				byte b = (byte)(releaseDateRaw & 0x1F);
				byte b2 = (byte)((releaseDateRaw >> 5) & 0xF);
				// The year field is seven bits wide, so decoded years span 1980 through 2107 (1980
				// + 127).
				DateTime value = new DateTime((int)((releaseDateRaw >> 9) & 0x7F) + 1980, (int)b2, (int)b);
				return value;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct SystemSlot
		{
			public SmbiosHeader Header;

			public byte SlotDesignation;

			/// <summary>
			/// Holds the in-use flag in bit 7 and a slot length code in bits 0-5. Bit 6 is not
			/// read.
			/// </summary>
			private byte slotFlags;

			public byte SlotType;

			public byte DataBusWidth;

			public byte CurrentUsage;

			public SlotAttribute Length;

			public SlotAttribute Characteristics;

			public SlotAttribute Features;

			public PeerGroup PeerGroups;

			public uint BusAddress;

			public byte SegmentGroup;

			public byte BusNumber;

			public byte DeviceFunction;

			public byte DataBusNumber;

			/// <summary>
			/// Tests bit 7 alone, so slotFlags 0x83 gives true and 0x03 gives false.
			/// </summary>
			public bool IsInUse()
			{
				bool result = ((slotFlags >> 7) & 1) == 1;
				return result;
			}

			/// <summary>
			/// Casts the low six bits to SlotLengthKind, so 0x83 gives 3. Codes with no matching
			/// member still cast without error, as enum casts do.
			/// </summary>
			public SlotLengthKind GetSlotLength()
			{
				byte result = (byte)(slotFlags & 0x3F);
				return (SlotLengthKind)result;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct ProcessorInformation
		{
			public SmbiosHeader Header;

			public ushort SocketDesignation;

			public ushort ProcessorType;

			public ushort ProcessorFamily;

			public ushort Manufacturer;

			/// <summary>
			/// Read in two ways: IsEnabled tests bit 15 as a flag, and GetCoreCount uses the whole
			/// word as a count.
			/// </summary>
			private ushort coreCountRaw;

			public ProcessorUpgrade Upgrade;

			public byte CacheHandle1;

			public byte CacheHandle2;

			public byte CacheHandle3;

			public ProcessorStatusKind ProcessorStatus;

			public ProcessorIdentityKind ProcessorIdentity;

			public ushort ExternalClock;

			public byte MaxSpeedRaw;

			public byte CurrentSpeedRaw;

			public byte ExtraByte1;

			public byte ExtraByte2;

			/// <summary>
			/// Only bits 0-2 are surfaced, and only through GetVoltageValue.
			/// </summary>
			private byte voltageRaw;

			/// <summary>
			/// Read only when coreCountRaw holds the all-ones value 0xFFFF.
			/// </summary>
			private uint extendedCoreCount;

			public ushort CoreCount;

			public ushort CoreEnabled;

			public ushort ThreadCount;

			public ushort ProcessorFamily2;

			public CacheInfoKind CacheInfo;

			public SerialFlagKind SerialFlags;

			public byte ThreadFlags;

			public ushort Reserved1;

			public ushort Reserved2;

			public ushort Reserved3;

			public ushort Reserved4;

			public ulong Identifier1;

			public ulong Identifier2;

			public ulong Identifier3;

			public ulong Identifier4;

			public uint Reserved5;

			public uint Reserved6;

			public bool IsEnabled()
			{
				bool result = ((coreCountRaw >> 15) & 1) == 1;
				return result;
			}

			/// <summary>
			/// Zero yields null, and any other value returns its low three bits, so 0x82 gives 2.
			/// Because the field is a byte, the &lt;= 0 test acts as a test for zero.
			/// </summary>
			public byte? GetVoltageValue()
			{
				if (voltageRaw <= 0)
				{
					return null;
				}
				byte? result = (byte)(voltageRaw & 7u);
				return result;
			}

			/// <summary>
			/// Zero maps to 0, and 0xFFFF defers to extendedCoreCount. Any other value is the count
			/// itself: 8 gives 8, while 0xFFFF with extendedCoreCount 300 gives 300.
			/// </summary>
			public uint GetCoreCount()
			{
				switch (coreCountRaw)
				{
				case 0:
					return 0u;
				case ushort.MaxValue:
					return extendedCoreCount;
				default:
					return coreCountRaw;
				}
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct CacheInformation
		{
			public SmbiosHeader Header;

			public byte SocketDesignation;

			public ConfigurationKind CacheConfiguration;

			public MaximumSizeKind MaxSize;

			public InstalledSizeKind InstalledSize;

			public SramKind SupportedSram;

			public ushort Speed;

			public CurrentSramKind CurrentSram;

			public ErrorCorrectionKind ErrorCorrection;

			public ushort CacheType;

			public byte Associativity;

			/// <summary>
			/// Holds the cache level in bits 3-6 and a mode in bits 0-2. Bit 7 is not read by
			/// either getter.
			/// </summary>
			public byte ConfigFlags;

			public byte Reserved1;

			public byte Reserved2;

			/// <summary>
			/// Shifts out the three mode bits and keeps four bits: ConfigFlags 0x1A (26) gives 26
			/// &gt;&gt; 3 = 3, so level 3.
			/// </summary>
			public int GetCacheLevel()
			{
				int num = (ConfigFlags >> 3) & 0xF;
				return num;
			}

			/// <summary>
			/// Keeps the low three bits, so ConfigFlags 0x1A gives mode 2.
			/// </summary>
			public int GetCacheMode()
			{
				int num = ConfigFlags & 7;
				return num;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct BaseBoard
		{
			public SmbiosHeader Header;

			public byte Reserved;

			/// <summary>
			/// The getters read bits 0-1 as status, bit 3 as removable, bits 5-6 as location, bit 7
			/// as hosting and bits 8-9 as board type. Bits 2, 4 and 10-15 are not read.
			/// </summary>
			public ushort FeatureFlags;

			/// <summary>
			/// Bit 15 is the replaceable flag, and bits 0-14 form the value from GetTypeCode, so
			/// 0x8005 gives true and 5.
			/// </summary>
			public ushort BoardFlags;

			public ushort ContainerHandle;

			public VendorId Manufacturer;

			public VendorId Product;

			public byte Version;

			public BoardCategory Category;

			public BoardPlacement Placement;

			public BoardOrigin Origin;

			public uint ExtendedFlags1;

			public uint ExtendedFlags2;

			/// <summary>
			/// For example, FeatureFlags 0x01A9 gives board type 1, hosting true, location 1,
			/// removable true and status 1.
			/// </summary>
			public BoardType GetBoardType()
			{
				byte result = (byte)((FeatureFlags >> 8) & 3);
				return (BoardType)result;
			}

			public bool IsHosting()
			{
				bool result = ((FeatureFlags >> 7) & 1) == 1;
				return result;
			}

			public BoardLocation GetLocation()
			{
				byte result = (byte)((FeatureFlags >> 5) & 3);
				return (BoardLocation)result;
			}

			public bool IsRemovable()
			{
				bool result = ((FeatureFlags >> 3) & 1) == 1;
				return result;
			}

			public byte GetStatus()
			{
				byte result = (byte)(FeatureFlags & 3);
				return result;
			}

			public bool IsReplaceable()
			{
				bool result = ((BoardFlags >> 15) & 1) == 1;
				return result;
			}

			public ushort GetTypeCode()
			{
				ushort result = (ushort)(BoardFlags & 0x7FFF);
				return result;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct PortConnector
		{
			public SmbiosHeader Header;

			public byte InternalDesignator;

			/// <summary>
			/// Bit 7 is a presence flag and bits 0-5 hold a ConnectorKind. Bit 6 is not read.
			/// </summary>
			private byte internalFlags;

			public byte ExternalDesignator;

			public ushort ExternalConnector;

			public byte PortType;

			/// <summary>
			/// Bits 0-1 feed GetExternalType and bits 3-7 feed GetPortCategory. Bit 2 is not read.
			/// </summary>
			private byte externalFlags;

			public bool IsPortPresent()
			{
				bool result = ((internalFlags >> 7) & 1) == 1;
				return result;
			}

			public ConnectorKind GetInternalType()
			{
				byte result = (byte)(internalFlags & 0x3F);
				return (ConnectorKind)result;
			}

			public byte GetExternalType()
			{
				byte result = (byte)(externalFlags & 3);
				return result;
			}

			/// <summary>
			/// After shifting by 3 it keeps five bits, so results range 0-31. For example, 0xF9
			/// gives 31.
			/// </summary>
			public byte GetPortCategory()
			{
				byte result = (byte)((externalFlags >> 3) & 0x1F);
				return result;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct SystemInformation
		{
			public SmbiosHeader Header;

			public byte Manufacturer;

			public byte ProductName;

			public byte Version;

			public byte SerialNumber;

			/// <summary>
			/// Marshalled as 16 inline bytes, the exact length the Guid(byte[]) constructor
			/// accepts.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			[Flag((byte)1)]
			private byte[] uuidBytes;

			public WakeUpKind WakeUpType;

			public byte SkuNumber;

			public byte Family;

			/// <summary>
			/// A Header.Length of 8 or less is taken as too short for the identifier and yields
			/// null. Otherwise the Guid constructor reads the first three groups little-endian, so
			/// its text form follows that byte order.
			/// </summary>
			public Guid? GetUuid()
			{
				if (Header.Length <= 8)
				{
					return null;
				}
				Guid? result = new Guid(uuidBytes);
				return result;
			}
		}

		/// <summary>
		/// Carries only the header, and the number of entries that follow is derived from Length
		/// alone.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct OemStrings
		{
			public SmbiosHeader Header;

			/// <summary>
			/// Subtracts 4 from Length and halves the result, truncating. Length 10 gives 3, and
			/// Length 11 also gives 3.
			/// </summary>
			public uint GetStringCount()
			{
				uint result = (uint)(Header.Length - 4) / 2u;
				return result;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		[Marker((byte)1)]
		public partial struct MemoryDevice
		{
			/// <summary>
			/// Unit reported by GetSizeUnit. Extended unit codes 2 and 3 have no named member and
			/// come back as bare values.
			/// </summary>
			public enum CapacityUnit : byte
			{
				Megabytes = 0,
				Gigabytes = 1,
				Kilobytes = 7
			}

			public SmbiosHeader Header;

			public byte DeviceLocator;

			public byte BankLocator;

			public ushort TotalWidth;

			public byte DataWidth;

			/// <summary>
			/// The value 0xFF switches both size getters over to extendedSize.
			/// </summary>
			private byte sizeRaw;

			public FormFactorKind FormFactor;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
			public byte[] Reserved;

			private byte specMajor;

			private byte specMinor;

			private byte configuredMajor;

			private byte configuredMinor;

			/// <summary>
			/// When sizeRaw is 0xFF, bits 0-13 hold the size and bits 14-15 the CapacityUnit code.
			/// </summary>
			private ushort extendedSize;

			/// <summary>
			/// Pair the result with GetSizeUnit to interpret it. In the extended case, extendedSize
			/// 0x4010 gives 16 here and Gigabytes from GetSizeUnit; extended sizes top out at
			/// 16383. Below 0xFF, sizeRaw n stands for 64 * (n + 1) kilobytes, so 0x0F gives
			/// 1024.
			/// </summary>
			public uint GetMemorySize()
			{
				if (sizeRaw == byte.MaxValue)
				{
					return (uint)(extendedSize & 0x3FFF);
				}
				return (uint)((sizeRaw + 1) * 64);
			}

			/// <summary>
			/// Any sizeRaw other than 0xFF reports Kilobytes.
			/// </summary>
			public CapacityUnit GetSizeUnit()
			{
				if (sizeRaw == byte.MaxValue)
				{
					return (CapacityUnit)((extendedSize >> 14) & 3);
				}
				return CapacityUnit.Kilobytes;
			}

			/// <summary>
			/// A Header.Length of 20 or less is taken as too short for the version bytes and yields
			/// null.
			/// </summary>
			public Version GetSpecVersion()
			{
				if (Header.Length <= 20)
				{
					return null;
				}
				Version result = new Version(specMajor, specMinor);
				return result;
			}

			/// <summary>
			/// Also returns null when either byte is 0xFF. Otherwise major 3 and minor 2 give
			/// version 3.2.
			/// </summary>
			public Version GetConfiguredVersion()
			{
				if (Header.Length <= 20 || configuredMajor == byte.MaxValue || configuredMinor == byte.MaxValue)
				{
					return null;
				}
				Version result = new Version(configuredMajor, configuredMinor);
				return result;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct SystemPowerSupply
		{
			public SmbiosHeader Header;

			public byte PowerUnitGroup;

			public byte Location;

			public byte DeviceName;

			public byte Manufacturer;

			public byte SerialNumber;

			public byte AssetTag;

			public byte ModelPartNumber;

			public byte RevisionLevel;

			public ushort MaxPowerCapacity;

			/// <summary>
			/// The getters read bit 0 as hot-replaceable, bit 1 as present, bit 2 as
			/// input-switchable, bits 3-6 as supply type, bits 7-9 as status and bits 10-13 as
			/// upgrade level. Bits 14-15 are not read.
			/// </summary>
			private ushort characteristics;

			public ushort VoltageProbeHandle;

			public ushort CoolingDeviceHandle;

			public ushort CurrentProbeHandle;

			public bool IsHotReplaceable()
			{
				bool result = (characteristics & 1) == 1;
				return result;
			}

			public bool IsPresent()
			{
				bool result = ((characteristics >> 1) & 1) == 1;
				return result;
			}

			public bool IsInputSwitchable()
			{
				bool result = ((characteristics >> 2) & 1) == 1;
				return result;
			}

			/// <summary>
			/// Worked example: characteristics 0x0993 gives hot-replaceable true, present true,
			/// switchable false, type 2, status 3 and upgrade level 2.
			/// </summary>
			public PowerSupplyKind GetPowerSupplyType()
			{
				byte result = (byte)((characteristics >> 3) & 0xF);
				return (PowerSupplyKind)result;
			}

			public PowerSupplyStatus GetDeviceStatus()
			{
				byte result = (byte)((characteristics >> 7) & 7);
				return (PowerSupplyStatus)result;
			}

			public UpgradeLevel GetUpgradeLevel()
			{
				byte result = (byte)((characteristics >> 10) & 0xF);
				return (UpgradeLevel)result;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct SecurityStatus
		{
			public SmbiosHeader Header;

			public byte PowerStatusFlags;

			/// <summary>
			/// Only bits 0 and 1 are decoded. PowerStatusFlags has no decoder in this struct.
			/// </summary>
			private byte securityFlags;

			public bool IsPowerOnPasswordEnabled()
			{
				bool result = (securityFlags & 1) == 1;
				return result;
			}

			public bool IsKeyboardLocked()
			{
				bool result = ((securityFlags >> 1) & 1) == 1;
				return result;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct ProcessorEntry
		{
			/// <summary>
			/// Values combine with OR. Status can only produce bits 0 and 1, while bit 6
			/// (CpuSocketPopulated) is tested separately by IsCpuFlagSet.
			/// </summary>
			[Flags]
			public enum CpuStatus : byte
			{
				Unknown = 1,
				CpuEnabled = 2,
				CpuDisabledByUser = 4,
				CpuDisabledByBios = 8,
				CpuIdle = 0x10,
				CpuSocketPopulated = 0x40
			}

			public SmbiosHeader Header;

			public byte SocketDesignation;

			public ProcessorKind Kind;

			private byte coreCountLow;

			public byte CoreEnabledLow;

			public ulong ProcessorId;

			public byte ThreadCountLow;

			public CharacteristicFlags ProcessorCharacteristics;

			public ushort ExternalClock;

			public ushort MaxSpeed;

			public ushort Reserved3;

			/// <summary>
			/// Bits 0-1 feed Status and bit 6 feeds IsCpuFlagSet. The other bits are not read.
			/// </summary>
			private byte statusRaw;

			public UpgradeKind Upgrade;

			public ushort CurrentSpeed;

			public ushort CoreEnabledHigh;

			public ushort ThreadCountHigh;

			public byte ExtraLevel1;

			public byte ExtraLevel2;

			public byte ExtraLevel3;

			public byte SecondCacheByte;

			/// <summary>
			/// Byte forms of the cache handles. A byte of 0xFF means the matching word field holds
			/// the handle instead.
			/// </summary>
			private byte thirdCacheByte;

			private byte firstCacheByte;

			public FamilyKind Family;

			private ushort coreCountHigh;

			public ushort SecondCacheWord;

			private ushort thirdCacheWord;

			private ushort firstCacheWord;

			public CoreCountKind GetCoreCountValue()
			{
				int num = (coreCountLow <= 254) ? coreCountLow : ((coreCountHigh << 8) + coreCountLow);
				return (CoreCountKind)(ushort)num;
			}

			/// <summary>
			/// Masking with 3 yields 0, Unknown, CpuEnabled, or both combined. The value 0 has no
			/// named member.
			/// </summary>
			public CpuStatus Status
			{
				get
				{
					byte result = (byte)(statusRaw & 3);
					return (CpuStatus)result;
				}
			}

			public bool IsCpuFlagSet()
			{
				bool result = ((statusRaw >> 6) & 1) == 1;
				return result;
			}

			/// <summary>
			/// All three cache getters share one rule: a byte of 0x12 returns 0x12, while 0xFF
			/// returns the matching word field. The word is read only in that case.
			/// </summary>
			public uint GetCacheHandle()
			{
				if (firstCacheByte == byte.MaxValue)
				{
					return firstCacheWord;
				}
				return firstCacheByte;
			}

			public ushort GetSecondCacheHandle()
			{
				if (SecondCacheByte != byte.MaxValue)
				{
					return SecondCacheByte;
				}
				return SecondCacheWord;
			}

			public ushort GetThirdCacheHandle()
			{
				if (thirdCacheByte != byte.MaxValue)
				{
					return thirdCacheByte;
				}
				return thirdCacheWord;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct MemoryErrorInfo
		{
			public SmbiosHeader Header;

			public byte ErrorType;

			/// <summary>
			/// Bits 0-4 select an ErrorKind and bits 5-7 a HealthStatus.
			/// </summary>
			private byte typeAndStatus;

			public ushort ErrorGranularity;

			public ushort ErrorOperation;

			public ushort VendorSyndrome;

			public ushort MemoryArrayAddress;

			public ushort DeviceAddress;

			public uint ErrorResolution;

			public ushort ErrorInfoHandle;

			public ErrorKind GetErrorType()
			{
				byte result = (byte)(typeAndStatus & 0x1F);
				return (ErrorKind)result;
			}

			/// <summary>
			/// Three bits give 0-7, but HealthStatus names only 1-6, so 0 and 7 come back unnamed.
			/// For example, 0x65 gives status OK (3) and ErrorKind 5.
			/// </summary>
			public HealthStatus Status
			{
				get
				{
					byte result = (byte)((typeAndStatus >> 5) & 7);
					return (HealthStatus)result;
				}
			}

			/// <summary>
			/// Each probe-like record declares its own identical HealthStatus. They are distinct
			/// types, so converting a value from one to another needs a cast.
			/// </summary>
			public enum HealthStatus : byte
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
		[Marker((byte)1)]
		public struct SmbiosVersionInfo
		{
			/// <summary>
			/// Unlike the records around it, this struct has no SmbiosHeader, and its Length is a
			/// 32-bit field of its own.
			/// </summary>
			public byte TypeCode;

			public byte MajorVersion;

			public byte MinorVersion;

			public byte Revision;

			public uint Length;

			/// <summary>
			/// Revision is left out, so major 3, minor 4 and revision 1 give version 3.4.
			/// </summary>
			public Version GetSpecVersion()
			{
				Version result = new Version(MajorVersion, MinorVersion);
				return result;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct ProcessorProbe
		{
			public enum HealthStatus : byte
			{
				Other = 1,
				Unknown,
				OK,
				NonCritical,
				Critical,
				NonRecoverable
			}

			public SmbiosHeader Header;

			public byte Description;

			/// <summary>
			/// Split the same way as in MemoryErrorInfo: bits 0-4 hold a ProbeLocation and bits 5-7
			/// a HealthStatus.
			/// </summary>
			private byte locationAndStatus;

			public ushort MinimumValue;

			public ushort MaximumValue;

			public ushort Resolution;

			public ushort Tolerance;

			public ushort Accuracy;

			public uint OemDefined;

			private ushort nominalValue;

			public ProbeLocation GetProbeLocation()
			{
				byte result = (byte)(locationAndStatus & 0x1F);
				return (ProbeLocation)result;
			}

			public HealthStatus Status
			{
				get
				{
					byte result = (byte)((locationAndStatus >> 5) & 7);
					return (HealthStatus)result;
				}
			}

			/// <summary>
			/// A Header.Length of 20 or less is taken as too short to carry nominalValue, and the
			/// fixed value 32768 is returned in its place. Callers must check for that value before
			/// using the result as a reading.
			/// </summary>
			public ushort GetNominalValue()
			{
				if (Header.Length <= 20)
				{
					return 32768;
				}
				return nominalValue;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct MemoryControllerInfo
		{
			public enum HealthStatus : byte
			{
				Other = 1,
				Unknown,
				OK,
				NonCritical,
				Critical,
				NonRecoverable
			}

			public SmbiosHeader Header;

			public ushort ProbeHandle;

			/// <summary>
			/// Bits 0-4 hold a CoolingKind and bits 5-7 a HealthStatus.
			/// </summary>
			private byte typeAndStatus;

			public byte UnitGroup;

			public uint OemDefined;

			private ushort nominalSpeed;

			public byte SlotCount;

			public CoolingKind GetCoolingType()
			{
				byte result = (byte)(typeAndStatus & 0x1F);
				return (CoolingKind)result;
			}

			public HealthStatus Status
			{
				get
				{
					byte result = (byte)((typeAndStatus >> 5) & 7);
					return (HealthStatus)result;
				}
			}

			/// <summary>
			/// Follows the same pattern with a threshold of 12: the record must be longer than 12
			/// bytes for nominalSpeed to be read, and otherwise 32768 is returned.
			/// </summary>
			public ushort GetNominalSpeed()
			{
				if (Header.Length <= 12)
				{
					return 32768;
				}
				return nominalSpeed;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct ProcessorCacheFlags
		{
			public SmbiosHeader Header;

			/// <summary>
			/// Four 2-bit CacheFlagState fields, lowest bits first. For example, 0xE4 (binary 11 10
			/// 01 00) gives Low 0, Mid 1, High 2 and Top 3.
			/// </summary>
			private byte flags;

			public CacheFlagState GetFlagsLow()
			{
				byte result = (byte)(flags & 3);
				return (CacheFlagState)result;
			}

			public CacheFlagState GetFlagsMid()
			{
				byte result = (byte)((flags >> 2) & 3);
				return (CacheFlagState)result;
			}

			public CacheFlagState GetFlagsHigh()
			{
				byte result = (byte)((flags >> 4) & 3);
				return (CacheFlagState)result;
			}

			public CacheFlagState GetFlagsTop()
			{
				byte result = (byte)((flags >> 6) & 3);
				return (CacheFlagState)result;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct MemoryModule
		{
			public SmbiosHeader Header;

			public byte SocketDesignation;

			public byte BankConnections;

			public byte CurrentSpeed;

			public ModuleMemoryKind MemoryType;

			public byte InstalledSize;

			public byte EnabledSize;

			public byte ErrorStatus;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct MeasurementProbe
		{
			public SmbiosHeader Header;

			public byte Description;

			/// <summary>
			/// Unlike ProcessorProbe, this struct keeps the packed byte public with no decoders,
			/// and its maximum comes before its minimum.
			/// </summary>
			public byte LocationAndStatus;

			public ushort MaximumValue;

			public ushort MinimumValue;

			public ushort Resolution;

			public ushort Tolerance;

			public ushort Accuracy;

			public uint OemDefined;

			public ushort NominalValue;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct LabelSource
		{
			public SmbiosHeader Header;

			public byte InternalDesignation;

			public ConnectorKind InternalType;

			public byte ExternalDesignation;

			public ConnectorKind ExternalType;

			public PortKind PortType;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct SystemConfigurationOptions
		{
			public SmbiosHeader Header;

			public byte Count;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct ConfigSection
		{
			public SmbiosHeader Header;

			public byte Kind;

			public byte Size;

			/// <summary>
			/// Marshalled as exactly 15 inline bytes, placed between Size and Trailer.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
			[Flag((byte)1)]
			private byte[] data;

			public byte Trailer;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct StateRecord
		{
			public SmbiosHeader Header;

			public StateKind Kind;

			public StateGroup Group;

			public StateValue FirstState;

			public StateValue SecondState;

			public byte Count;

			public ushort Value1;

			public ushort Value2;

			public byte Extra1;

			public byte Extra2;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct ComponentRecord
		{
			public SmbiosHeader Header;

			public byte Kind;

			public byte Count;

			public ushort Handle;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct ManagementDeviceComponent
		{
			public SmbiosHeader Header;

			public byte Description;

			public ushort DeviceHandle;

			public ushort ComponentHandle;

			public ushort ThresholdHandle;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct NameSource
		{
			public SmbiosHeader Header;

			public byte NameIndex;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 11)]
		public partial struct CompactRecord
		{
			/// <summary>
			/// Size = 11 in the layout attribute sets the marshalled size to at least 11 bytes. If
			/// the declared fields add up to more, their own total applies.
			/// </summary>
			public SmbiosHeader Header;

			public byte Byte1;

			public byte Byte2;

			public byte Byte3;

			public byte Byte4;

			public byte Byte5;

			public CompactKind Kind;

			public byte Byte6;

			public ushort Word1;

			public CompactMode Mode;

			public byte Byte7;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct ManagementDevice
		{
			public SmbiosHeader Header;

			public byte Description;

			public ManagementDeviceKind DeviceKind;

			public uint Address;

			public ManagementAddressKind AddressType;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct IpmiDeviceInformation
		{
			public SmbiosHeader Header;

			public IpmiInterfaceKind InterfaceType;

			public byte SpecificationRevision;

			public byte TargetAddress;

			public byte StorageDeviceAddress;

			public ulong BaseAddress;

			public byte BaseAddressModifier;

			public byte InterruptNumber;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct MemoryChannel
		{
			public SmbiosHeader Header;

			public ChannelKind ChannelType;

			public byte MaximumLoad;

			public byte DeviceCount;

			public byte DeviceLoad;

			public ushort DeviceHandle;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct PhysicalMemoryArray
		{
			public SmbiosHeader Header;

			public ArrayLocation Location;

			public ArrayUse Use;

			public ArrayErrorCorrection ErrorCorrection;

			public uint MaximumCapacity;

			public ushort ErrorInformationHandle;

			public ushort DeviceCount;

			/// <summary>
			/// A separate 64-bit capacity field that follows the 32-bit MaximumCapacity in the
			/// layout.
			/// </summary>
			public ulong ExtendedMaximumCapacity;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct MemoryArrayMappedAddress
		{
			public SmbiosHeader Header;

			public uint StartingAddress;

			public uint EndingAddress;

			public ushort ArrayHandle;

			public byte PartitionWidth;

			public ulong ExtendedStartingAddress;

			/// <summary>
			/// The 64-bit address pair sits after the 32-bit pair and PartitionWidth, so its byte
			/// offset depends on all fields above it.
			/// </summary>
			public ulong ExtendedEndingAddress;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct TagRecord
		{
			public SmbiosHeader Header;

			/// <summary>
			/// Six inline bytes marshalled directly after the header.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			[Flag((byte)1)]
			public byte[] Data;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct MemoryError32
		{
			public SmbiosHeader Header;

			public MemoryErrorKind ErrorType;

			public MemoryErrorGranularity ErrorGranularity;

			public MemoryErrorOperation ErrorOperation;

			public uint VendorSyndrome;

			public uint MemoryArrayErrorAddress;

			public uint DeviceErrorAddress;

			public uint ErrorResolution;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct SmbiosHeader
		{
			/// <summary>
			/// Type is an enum whose width decides where Length falls. Handle is signed, so handles
			/// of 0x8000 and above read as negative numbers.
			/// </summary>
			public TableType Type;

			/// <summary>
			/// Total byte length of the record as reported by the firmware. The getters compare it
			/// with fixed thresholds to decide whether trailing fields exist.
			/// </summary>
			public byte Length;

			public short Handle;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct FirmwareInventory
		{
			public SmbiosHeader Header;

			public byte EntryCount;

			/// <summary>
			/// A nested type adds no bytes to FirmwareInventory itself. Each entry has its own
			/// packed five-byte layout of Kind, Handle, Version and Status.
			/// </summary>
			[StructLayout(LayoutKind.Sequential, Pack = 1)]
			public struct FirmwareEntry
			{
				public byte Kind;

				public ushort Handle;

				public byte Version;

				public byte Status;
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct MemoryError64
		{
			public SmbiosHeader Header;

			/// <summary>
			/// Reuses the enum types nested in MemoryError32 but widens both error addresses to 64
			/// bits, which shifts ErrorResolution to a later offset.
			/// </summary>
			public MemoryError32.MemoryErrorKind ErrorType;

			public MemoryError32.MemoryErrorGranularity ErrorGranularity;

			public MemoryError32.MemoryErrorOperation ErrorOperation;

			public uint VendorSyndrome;

			public ulong MemoryArrayErrorAddress;

			public ulong DeviceErrorAddress;

			public uint ErrorResolution;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct ManagementDeviceThreshold
		{
			public SmbiosHeader Header;

			public ushort LowerNonCritical;

			public ushort UpperNonCritical;

			public ushort LowerCritical;

			public ushort UpperCritical;

			public ushort LowerNonRecoverable;

			public ushort UpperNonRecoverable;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct PowerControls
		{
			public SmbiosHeader Header;

			/// <summary>
			/// Five raw single-byte fields. No decoding or range checking happens here.
			/// </summary>
			public byte NextMonth;

			public byte NextDay;

			public byte NextHour;

			public byte NextMinute;

			public byte NextSecond;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct DeviceDescriptor
		{
			public SmbiosHeader Header;

			public ushort Handle1;

			public ushort Handle2;

			public ushort Handle3;

			public DescriptorKind Kind;

			public byte Flags;

			public ushort Value1;

			public ushort Value2;

			public DescriptorMode Mode;

			public byte Extra1;

			public byte Extra2;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct RemoteAccess
		{
			public SmbiosHeader Header;

			public byte ManufacturerName;

			public byte Connections;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct HandleGroup
		{
			public SmbiosHeader Header;

			public byte Count;

			public ushort Handle1;

			public ushort Handle2;

			public ushort Handle3;

			/// <summary>
			/// There are always exactly four handle slots in the layout, whatever value Count
			/// holds.
			/// </summary>
			public ushort Handle4;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public partial struct PointingDevice
		{
			public SmbiosHeader Header;

			public PointingDeviceKind Type;

			public PointingDeviceInterface Interface;

			public byte ButtonCount;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct MemoryDeviceMappedAddress
		{
			public SmbiosHeader Header;

			public uint StartingAddress;

			public uint EndingAddress;

			public ushort DeviceHandle;

			public ushort ArrayMappedAddressHandle;

			public byte PartitionRowPosition;

			public byte InterleavePosition;

			public byte InterleavedDataDepth;

			public ulong ExtendedStartingAddress;

			public ulong ExtendedEndingAddress;
		}
	}
}
