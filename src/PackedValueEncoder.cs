using System;
using System.Collections.Generic;

public sealed class PackedValueEncoder
{
    private IList<byte> _payload;
    private byte _extraBits;
    private EncodedType _valueType;

    public PackedValueEncoder()
    {
        SetPayload(new List<byte>());
    }

    public override string ToString()
    {
        switch (GetValueType())
        {
            case EncodedType.Lead:
                return string.Format(ResourceStringTable.GetString(105045941), GetLfExtra(), ReadUnsigned());
            case EncodedType.Argument:
                return string.Format(ResourceStringTable.GetString(105045941), GetAzvExtra(), ReadUnsigned());
            case EncodedType.Element:
                return string.Format(ResourceStringTable.GetString(105045941), GetIwExtra(), ReadUnsigned());
        }
        return GetExtraBits().ToString();
    }

    public void Reset()
    {
        Payload().Clear();
        SetExtraBits(0);
        SetValueType(EncodedType.Element);
    }

    private byte GetByte(int index)
    {
        if (index < 0 || index >= Payload().Count)
        {
            return 0;
        }
        return Payload()[index];
    }

    private static byte ReadByte(IList<byte> data, ref int offset, ref int remaining)
    {
        if (remaining <= 0)
        {
            return 0;
        }
        remaining--;
        if (offset < 0 || offset >= data.Count)
        {
            return 0;
        }
        return data[offset++];
    }

    public int Decode(IList<byte> data, int offset, int count)
    {
        Guards.RequireRange(NullProvider.Create(), data, offset, count);
        Reset();
        int initialCount = count;
        byte header = ReadByte(data, ref offset, ref count);
        int length = header & 3;
        if (length == 3)
        {
            length = 4;
        }
        SetValueType((EncodedType)(header >> 2 & 3));
        SetExtraBits((byte)(header >> 4));
        for (int i = 0; i < length; i++)
        {
            Payload().Add(ReadByte(data, ref offset, ref count));
        }
        return initialCount - count;
    }

    public static IEnumerable<PackedValueEncoder> DecodeAll(IList<byte> data, int offset, int count)
    {
        Guards.RequireRange(NullProvider.Create(), data, offset, count);
        while (count > 0)
        {
            PackedValueEncoder value = new PackedValueEncoder();
            int read = value.Decode(data, offset, count);
            offset += read;
            count -= read;
            yield return value;
        }
    }

    public void Encode(IList<byte> output)
    {
        Guards.RequireNotNull(NullProvider.Create(), output, ResourceStringTable.GetString(105047341));
        if (output == null)
        {
            throw new ArgumentNullException(ResourceStringTable.GetString(105047358));
        }
        if (!IsCompact())
        {
            return;
        }
        int count = PayloadCount();
        output.Add((byte)((count == 4 ? 3 : count) | (byte)GetValueType() << 2 | GetExtraBits() << 4));
        foreach (byte value in Payload())
        {
            output.Add(value);
        }
    }

    public static void EncodeAll(IEnumerable<PackedValueEncoder> values, IList<byte> output)
    {
        Guards.RequireNotNull(Guards.RequireNotNull(NullProvider.Create(), output, ResourceStringTable.GetString(105047341)), values, ResourceStringTable.GetString(105047365));
        foreach (PackedValueEncoder value in values)
        {
            value.Encode(output);
        }
    }

    public IList<byte> Payload()
    {
        return _payload;
    }

    private void SetPayload(IList<byte> value)
    {
        _payload = value;
    }

    public int PayloadCount()
    {
        if (!IsCompact())
        {
            return 0;
        }
        return Payload().Count;
    }

    public uint ReadUnsigned()
    {
        if (!IsCompact())
        {
            return 0u;
        }
        return (uint)(GetByte(0) | GetByte(1) << 8 | GetByte(2) << 16 | GetByte(3) << 24);
    }

    public void WriteUnsigned(uint value)
    {
        Payload().Clear();
        Payload().Add((byte)value);
        if (value > 255u)
        {
            Payload().Add((byte)(value >> 8));
        }
        if (value > 65535u)
        {
            Payload().Add((byte)(value >> 16));
            Payload().Add((byte)(value >> 24));
        }
    }

    public int ReadInt()
    {
        if (!IsCompact())
        {
            return 0;
        }
        if (Payload().Count == 4)
        {
            return (int)ReadUnsigned();
        }
        if (Payload().Count == 2)
        {
            return (short)ReadUnsigned();
        }
        if (Payload().Count == 1)
        {
            return (sbyte)ReadUnsigned();
        }
        return 0;
    }

    public void WriteInt(int value)
    {
        if (value == 0)
        {
            WriteUnsigned((uint)value);
            return;
        }
        if (value >= -128 && value <= 127)
        {
            WriteUnsigned((uint)(sbyte)value);
            if (value < 0)
            {
                Payload().Add(0);
                return;
            }
        }
        else if (value >= -32768 && value <= 32767)
        {
            WriteUnsigned((uint)(short)value);
            if (value < 0)
            {
                Payload().Add(0);
                Payload().Add(0);
                return;
            }
        }
        else
        {
            WriteUnsigned((uint)value);
        }
    }

    public byte GetExtraBits()
    {
        return _extraBits;
    }

    public void SetExtraBits(byte value)
    {
        _extraBits = value;
    }

    public LeadType GetLfExtra()
    {
        return (LeadType)GetExtraBits();
    }

    public void SetLfExtra(LeadType value)
    {
        SetExtraBits((byte)value);
    }

    public ArgumentKind GetAzvExtra()
    {
        return (ArgumentKind)GetExtraBits();
    }

    public void SetAzvExtra(ArgumentKind value)
    {
        SetExtraBits((byte)value);
    }

    public ElementKind3 GetIwExtra()
    {
        return (ElementKind3)GetExtraBits();
    }

    public void SetIwExtra(ElementKind3 value)
    {
        SetExtraBits((byte)value);
    }

    public EncodedType GetValueType()
    {
        return _valueType;
    }

    public void SetValueType(EncodedType value)
    {
        _valueType = value;
    }

    public bool IsCompact()
    {
        if (IsExtended())
        {
            return false;
        }
        int count = Payload().Count;
        return count == 0 || count == 1 || count == 2 || count == 4;
    }

    public bool IsExtended()
    {
        return GetExtraBits() == 15 && GetValueType() == EncodedType.Extended && Payload().Count >= 2;
    }
}
