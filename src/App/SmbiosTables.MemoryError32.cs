/*
 * Field codes of the memory error information records (DMTF SMBIOS types 18 and 33); MemoryError64
 * uses these same types.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct MemoryError32
		{
			/// <summary>
			/// Error type byte at offset 04h.
			/// </summary>
			public enum MemoryErrorKind : byte
			{
				Other = 1,
				Unknown,
				OK,
				BadRead,
				ParityError,
				SingleBitError,
				DoubleBitError,
				MultiBitError,
				NibbleError,
				ChecksumError,
				CrcError,
				CorrectedSingleBitError,
				CorrectedError,
				UncorrectableError
			}

			/// <summary>
			/// Error granularity byte at offset 05h.
			/// </summary>
			public enum MemoryErrorGranularity : byte
			{
				Other = 1,
				Unknown,
				DeviceLevel,
				MemoryPartitionLevel
			}

			/// <summary>
			/// Error operation byte at offset 06h.
			/// </summary>
			public enum MemoryErrorOperation : byte
			{
				Other = 1,
				Unknown,
				Read,
				Write,
				PartialWrite
			}
		}
	}
}
