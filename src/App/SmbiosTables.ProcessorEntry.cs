/*
 * Field codes of the processor information record (DMTF SMBIOS type 4) that ProcessorEntry lays out;
 * the characteristics and family are words, the others bytes.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct ProcessorEntry
		{
			/// <summary>
			/// Processor type byte at offset 05h.
			/// </summary>
			public enum ProcessorKind : byte
			{
				Other = 1,
				Unknown,
				CentralProcessor,
				MathProcessor,
				DspProcessor,
				VideoProcessor
			}

			/// <summary>
			/// Voltage byte at offset 11h: supported voltages in bits 0-2, or the current voltage in tenths of a volt when bit 7 is clear.
			/// </summary>
			[Flags]
			public enum CharacteristicFlags : byte
			{
				Volts5 = 0x01,
				Volts3_3 = 0x02,
				Volts2_9 = 0x04,
				LegacyMode = 0x80
			}

			/// <summary>
			/// Processor upgrade (socket) byte at offset 19h.
			/// </summary>
			public enum UpgradeKind : byte
			{
				Other = 0x01,
				Unknown,
				DaughterBoard,
				ZifSocket,
				ReplaceablePiggyBack,
				None,
				LifSocket,
				Slot1,
				Slot2,
				Socket370,
				SlotA,
				SlotM,
				Socket423,
				SocketA,
				Socket478,
				Socket754,
				Socket940,
				Socket939,
				SocketMPga604,
				SocketLga771,
				SocketLga775,
				SocketS1,
				SocketAM2,
				SocketF1207,
				SocketLga1366,
				SocketG34,
				SocketAM3,
				SocketC32,
				SocketLga1156,
				SocketLga1567,
				SocketPga988A,
				SocketBga1288,
				SocketRPga988B,
				SocketBga1023,
				SocketBga1224,
				SocketLga1155,
				SocketLga1356,
				SocketLga2011,
				SocketFS1,
				SocketFS2,
				SocketFM1,
				SocketFM2,
				SocketLga2011_3,
				SocketLga1356_3,
				SocketLga1150,
				SocketBga1168,
				SocketBga1234,
				SocketBga1364,
				SocketAM4,
				SocketLga1151,
				SocketBga1356,
				SocketBga1440,
				SocketBga1515,
				SocketLga3647_1,
				SocketSP3,
				SocketSP3r2,
				SocketLga2066,
				SocketBga1392,
				SocketBga1510,
				SocketBga1528,
				SocketLga4189,
				SocketLga1200,
				SocketLga4677,
				SocketLga1700,
				SocketBga1744,
				SocketBga1781,
				SocketBga1211,
				SocketBga2422,
				SocketLga1211,
				SocketLga2422,
				SocketLga5773,
				SocketBga5773,
				SocketAM5,
				SocketSP5,
				SocketSP6
			}

			/// <summary>
			/// Processor characteristics word at offset 26h.
			/// </summary>
			[Flags]
			public enum FamilyKind : ushort
			{
				Reserved = 0x0001,
				Unknown = 0x0002,
				Capable64Bit = 0x0004,
				MultiCore = 0x0008,
				HardwareThread = 0x0010,
				ExecuteProtection = 0x0020,
				EnhancedVirtualization = 0x0040,
				PowerPerformanceControl = 0x0080,
				Capable128Bit = 0x0100,
				Arm64SocId = 0x0200
			}

			/// <summary>
			/// Processor family: the byte at 06h, or the word at 28h when that byte is FEh/FFh (values above FFh).
			/// </summary>
			public enum CoreCountKind : ushort
			{
				Other = 0x01,
				Unknown = 0x02,
				Intel8086 = 0x03,
				Intel80286 = 0x04,
				Intel386 = 0x05,
				Intel486 = 0x06,
				Intel8087 = 0x07,
				Intel80287 = 0x08,
				Intel80387 = 0x09,
				Intel80487 = 0x0A,
				Pentium = 0x0B,
				PentiumPro = 0x0C,
				PentiumII = 0x0D,
				PentiumMmx = 0x0E,
				Celeron = 0x0F,
				PentiumIIXeon = 0x10,
				PentiumIII = 0x11,
				M1 = 0x12,
				M2 = 0x13,
				CeleronM = 0x14,
				Pentium4HT = 0x15,
				AmdDuron = 0x18,
				K5 = 0x19,
				K6 = 0x1A,
				K6_2 = 0x1B,
				K6_3 = 0x1C,
				AmdAthlon = 0x1D,
				Amd29000 = 0x1E,
				K6_2Plus = 0x1F,
				PowerPC = 0x20,
				Alpha = 0x30,
				Mips = 0x40,
				Sparc = 0x50,
				Motorola68040 = 0x60,
				Hobbit = 0x70,
				Crusoe5000 = 0x78,
				Crusoe3000 = 0x79,
				Efficeon8000 = 0x7A,
				Weitek = 0x80,
				Itanium = 0x82,
				Athlon64 = 0x83,
				Opteron = 0x84,
				Sempron = 0x85,
				Turion64Mobile = 0x86,
				DualCoreOpteron = 0x87,
				Athlon64X2DualCore = 0x88,
				TurionX2Mobile = 0x89,
				QuadCoreOpteron = 0x8A,
				ThirdGenerationOpteron = 0x8B,
				PhenomFX = 0x8C,
				PhenomX4 = 0x8D,
				PhenomX2 = 0x8E,
				AthlonX2 = 0x8F,
				PaRisc = 0x90,
				V30 = 0xA0,
				PentiumIIIXeon = 0xB0,
				PentiumIIISpeedStep = 0xB1,
				Pentium4 = 0xB2,
				Xeon = 0xB3,
				AS400 = 0xB4,
				XeonMP = 0xB5,
				AthlonXP = 0xB6,
				AthlonMP = 0xB7,
				Itanium2 = 0xB8,
				PentiumM = 0xB9,
				CeleronD = 0xBA,
				PentiumD = 0xBB,
				PentiumExtreme = 0xBC,
				CoreSolo = 0xBD,
				Core2Duo = 0xBF,
				Core2Solo = 0xC0,
				Core2Extreme = 0xC1,
				Core2Quad = 0xC2,
				Core2ExtremeMobile = 0xC3,
				Core2DuoMobile = 0xC4,
				Core2SoloMobile = 0xC5,
				CoreI7 = 0xC6,
				DualCoreCeleron = 0xC7,
				Ibm390 = 0xC8,
				PowerPCG4 = 0xC9,
				PowerPCG5 = 0xCA,
				Esa390G6 = 0xCB,
				ZArchitecture = 0xCC,
				CoreI5 = 0xCD,
				CoreI3 = 0xCE,
				CoreI9 = 0xCF,
				ViaC7M = 0xD2,
				ViaC7D = 0xD3,
				ViaC7 = 0xD4,
				ViaEden = 0xD5,
				MultiCoreXeon = 0xD6,
				DualCoreXeon3xxx = 0xD7,
				QuadCoreXeon3xxx = 0xD8,
				ViaNano = 0xD9,
				DualCoreXeon5xxx = 0xDA,
				QuadCoreXeon5xxx = 0xDB,
				DualCoreXeon7xxx = 0xDD,
				QuadCoreXeon7xxx = 0xDE,
				MultiCoreXeon7xxx = 0xDF,
				MultiCoreXeon3400 = 0xE0,
				Indicator2 = 0xFE,
				ArmV7 = 0x100,
				ArmV8 = 0x101,
				ArmV9 = 0x102,
				SH3 = 0x104,
				SH4 = 0x105,
				Arm = 0x118,
				StrongArm = 0x119,
				Cyrix6x86 = 0x12C,
				MediaGX = 0x12D,
				MII = 0x12E,
				WinChip = 0x140,
				Dsp = 0x15E,
				VideoProcessor = 0x1F4,
				RiscVRV32 = 0x200,
				RiscVRV64 = 0x201,
				RiscVRV128 = 0x202,
				LoongArch = 0x258
			}
		}
	}
}
