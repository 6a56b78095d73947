/*
 * Reads primitives, strings, raw byte ranges and whole objects from an in-memory stream. Objects
 * are filled by reflection: their public fields are populated in the order reflection returns
 * them. The variable-length integer reads and the positioned reads first seek to an absolute
 * offset, and they hold a SpinLock so that the seek and the read that follows are not interleaved
 * with another positioned read. Field lists are cached per type, shared across all instances. The
 * NonSerialized check is cached per reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

public partial class ReflectiveBinaryReader : EndianAwareReader
{
    private SpinLock syncLock;
    /// <summary>
    /// When set, long and ulong values that are not requested at full width take 4 bytes instead of
    /// 8.
    /// </summary>
    public bool useSmallIntegers;
    private MemoryStream stream;
    /// <summary>
    /// Caches, per field, whether NonSerializedAttribute is present, so that attribute lookup runs
    /// once per field for this reader.
    /// </summary>
    private Dictionary<FieldInfo, bool> nonSerializedCache = new Dictionary<FieldInfo, bool>();

    public ReflectiveBinaryReader(MemoryStream stream) : base(stream)
    {
        this.stream = stream;
    }

    /// <summary>
    /// Static and shared by every reader, keyed by type.
    /// </summary>
    private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

    public long Position
    {
        get
        {
            return BaseStream.Position;
        }
        protected set
        {
            BaseStream.Position = value;
        }
    }

    /// <summary>
    /// Returns null for any type that is not one of the listed primitives. Callers that box the
    /// result must expect this.
    /// </summary>
    internal object ReadValue(Type type, bool fullWidth)
    {
        if (type == typeof(bool))
        {
            return ReadBoolean();
        }

        if (type == typeof(char))
        {
            return ReadChar();
        }

        if (type == typeof(int))
        {
            return ReadInt32();
        }

        if (type == typeof(uint))
        {
            return ReadUInt32();
        }

        if (type == typeof(short))
        {
            return ReadInt16();
        }

        if (type == typeof(ushort))
        {
            return ReadUInt16();
        }

        if (type == typeof(sbyte))
        {
            return ReadSByte();
        }

        if (type == typeof(byte))
        {
            return ReadByte();
        }

        if (type == typeof(long))
        {
            return useSmallIntegers && !fullWidth ? ReadInt32() : ReadInt64();
        }

        if (type == typeof(ulong))
        {
            return useSmallIntegers && !fullWidth ? ReadUInt32() : ReadUInt64();
        }

        if (type == typeof(float))
        {
            return ReadSingle();
        }

        if (type == typeof(double))
        {
            return ReadDouble();
        }

        return null;
    }

    /// <summary>
    /// A position below 0 reads at the current stream position. Otherwise the stream seeks first. A
    /// first byte below 128 is the value itself, with length 1. The byte 240 is followed by a
    /// 4-byte UInt32, giving length 5. The bytes 255 and 254 stand alone and map to uint.MaxValue
    /// and uint.MaxValue − 1. Other bytes of the form 11xxxxxx carry 6 bits plus 3 more bytes: 0xC0
    /// 0x01 0x00 0x00 gives 65536. Bytes of the form 10xxxxxx carry 7 bits plus 1 more byte: 0x81
    /// 0x2C gives 300.
    /// </summary>
    public uint ReadVarUInt(long position, out int length)
    {
        bool lockTaken = false;
        syncLock.Enter(ref lockTaken);
        if (!lockTaken)
        {
            throw new Exception(ResourceStringTable.GetString(104913160));
        }

        try
        {
            if (position >= 0L)
            {
                Position = position;
            }

            byte first = ReadByte();
            length = 1;
            if (first < 128)
            {
                return first;
            }

            // These exact bytes also match the 11xxxxxx mask below, so they have to be tested
            // before it.
            if (first == 240)
            {
                length = 5;
                return ReadUInt32();
            }

            if (first == 255)
            {
                return uint.MaxValue;
            }

            if (first == 254)
            {
                return 4294967294u;
            }

            if ((first & 192) == 192)
            {
                length = 4;
                return (first & 0xFFFFFF3Fu) << 24 | (uint)ReadByte() << 16 | (uint)ReadByte() << 8 | ReadByte();
            }

            if ((first & 128) == 128)
            {
                length = 2;
                return (first & 0xFFFFFF7Fu) << 8 | ReadByte();
            }

            throw new Exception(ResourceStringTable.GetString(104913188) + first);
        }
        finally
        {
            syncLock.Exit();
        }
    }

    /// <summary>
    /// The low bit is the sign and the remaining bits are the magnitude. A raw value of 4 gives 2,
    /// and a raw value of 5 gives −(2 + 1) = −3. The uint.MaxValue marker maps to int.MinValue.
    /// </summary>
    public int ReadVarInt(long position, out int length)
    {
        uint raw = ReadVarUInt(position, out length);
        if (raw == uint.MaxValue)
        {
            return int.MinValue;
        }

        bool negative = (raw & 1u) == 1u;
        uint magnitude = raw >> 1;
        if (negative)
        {
            return -((int)magnitude + 1);
        }

        return (int)magnitude;
    }

    private T ReadObject<T>(bool fullWidth) where T : new()
    {
        return (T)ReadObject(typeof(T), fullWidth);
    }

    /// <summary>
    /// Primitives and enums are returned as read values; the created instance is used only for
    /// other types. Enums are read through their underlying type, always at reduced width.
    /// </summary>
    private object ReadObject(Type type, bool fullWidth)
    {
        object instance = Activator.CreateInstance(type);
        if (type.IsPrimitive)
        {
            return ReadPrimitive(fullWidth, type);
        }

        if (type.IsEnum)
        {
            return ReadValue(type.GetEnumUnderlyingType(), false);
        }

        ReadFields<object>(fullWidth, instance);
        return instance;
    }

    /// <summary>
    /// Widens a 4-byte result from the small-integer mode back to the declared 64-bit type, so the
    /// boxed value matches the requested type.
    /// </summary>
    private object ReadPrimitive(bool fullWidth, Type type)
    {
        object value = ReadValue(type, fullWidth);
        if (value is uint)
        {
            if (type == typeof(ulong))
            {
                value = Convert.ToUInt64(value);
            }
        }

        if (value is int && type == typeof(long))
        {
            value = Convert.ToInt64(value);
        }

        return value;
    }

    /// <summary>
    /// Primitive fields are always read with fullWidth false. Nested object fields inherit the
    /// caller's fullWidth flag and recurse through ReadObject.
    /// </summary>
    private void ReadFields<T>(bool fullWidth, T target) where T : new()
    {
        if (target == null)
        {
            throw new ArgumentNullException(ResourceStringTable.GetString(104913259));
        }

        foreach (FieldInfo field in GetFields(target.GetType()))
        {
            if (!nonSerializedCache.ContainsKey(field))
            {
                nonSerializedCache[field] = Attribute.GetCustomAttribute(field, typeof(NonSerializedAttribute)) != null;
            }

            if (!nonSerializedCache[field] && TypeSizeCalculator.ShouldSerializeField(field))
            {
                if (field.FieldType.IsPrimitive)
                {
                    field.SetValue(target, ReadValue(field.FieldType, false));
                }
                else
                {
                    field.SetValue(target, ReadObject(field.FieldType, fullWidth));
                }
            }
        }
    }

    /// <summary>
    /// Collects bytes until a zero byte or the end of the stream, and decodes them as UTF-8. A
    /// terminating zero byte is consumed but not included in the result.
    /// </summary>
    public string ReadString(long position)
    {
        List<byte> bytes = new List<byte>();
        bool lockTaken = false;
        syncLock.Enter(ref lockTaken);
        if (!lockTaken)
        {
            throw new Exception(ResourceStringTable.GetString(104913160));
        }

        try
        {
            Position = position;
            int value;
            while ((value = stream.ReadByte()) > 0)
            {
                bytes.Add((byte)value);
            }

            return Encoding.UTF8.GetString(bytes.ToArray());
        }
        finally
        {
            syncLock.Exit();
        }
    }

    public byte[] ReadBytesAt(long position, int count)
    {
        bool lockTaken = false;
        syncLock.Enter(ref lockTaken);
        if (!lockTaken)
        {
            throw new Exception(ResourceStringTable.GetString(104913160));
        }

        try
        {
            Position = position;
            byte[] buffer = new byte[count];
            Read(buffer, 0, count);
            return buffer;
        }
        finally
        {
            syncLock.Exit();
        }
    }

    private static FieldInfo[] GetFields(Type type)
    {
        if (fieldCache.TryGetValue(type, out FieldInfo[] fields))
        {
            return fields;
        }

        // Type.GetFields() without binding flags returns only public fields, so private fields are
        // never read.
        fields = type.GetFields();
        fieldCache[type] = fields;
        return fields;
    }
}
