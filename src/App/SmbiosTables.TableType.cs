/*
 * The structure type codes of the DMTF SMBIOS specification, the first byte of every record
 * header; ItemCollection5 keys its record parsers by them.
 */
namespace App {
	public static partial class SmbiosTables
	{
		public enum TableType : byte
		{
			Bios = 0,
			System = 1,
			Baseboard = 2,
			Chassis = 3,
			Processor = 4,
			MemoryController = 5,
			MemoryModule = 6,
			Cache = 7,
			PortConnector = 8,
			SystemSlots = 9,
			OnboardDevices = 10,
			OemStrings = 11,
			SystemConfigurationOptions = 12,
			BiosLanguage = 13,
			GroupAssociations = 14,
			SystemEventLog = 15,
			PhysicalMemoryArray = 16,
			MemoryDevice = 17,
			MemoryError32 = 18,
			MemoryArrayMappedAddress = 19,
			MemoryDeviceMappedAddress = 20,
			BuiltInPointingDevice = 21,
			PortableBattery = 22,
			SystemReset = 23,
			HardwareSecurity = 24,
			SystemPowerControls = 25,
			VoltageProbe = 26,
			CoolingDevice = 27,
			TemperatureProbe = 28,
			ElectricalCurrentProbe = 29,
			OutOfBandRemoteAccess = 30,
			BootIntegrityServices = 31,
			SystemBoot = 32,
			MemoryError64 = 33,
			ManagementDevice = 34,
			ManagementDeviceComponent = 35,
			ManagementDeviceThreshold = 36,
			MemoryChannel = 37,
			IpmiDevice = 38,
			SystemPowerSupply = 39,
			AdditionalInformation = 40,
			OnboardDevicesExtended = 41,
			ManagementControllerHostInterface = 42,
			TpmDevice = 43,
			ProcessorAdditionalInformation = 44,
			FirmwareInventory = 45,
			StringProperty = 46,
			Inactive = 126,
			EndOfTable = 127
		}
	}
}
