/*
 * The abstract HID device descriptor: derived types supply the raw facts, and the Get methods and
 * ToString wrap them (cut unchanged from 1.cs).
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Derived types supply the raw facts through the abstract members. The Get methods wrap them so
/// that IO and access failures read as empty strings or zero, while ToString uses resource
/// fallbacks for the three text values.
/// </summary>
[ComVisible(true), Guid("4D8A9A1A-D5CC-414e-8356-5A025EDA098D")]
public abstract class ComponentInfo : TrackedLoader
{
    public abstract string Name();
    public abstract string Description();
    public abstract string Company();
    public abstract int MajorVersion();
    public abstract int MinorVersion();
    public abstract int BuildVersion();
    public abstract int Revision();
    public abstract int PackedVersion();
    public abstract int Attributes();

    /// <summary>
    /// The result of Load is cast through object, so the conversion is checked only at run time: a
    /// non-null result of another type throws InvalidCastException, and null stays null.
    /// </summary>
    public ByteStreamBase CreateInfo()
    {
        return (ByteStreamBase)(object)Load();
    }

    public ByteStreamBase CreateInfo(PropertyBag options)
    {
        return (ByteStreamBase)(object)Load(options);
    }

    /// <summary>
    /// Throws NotSupportedException unless a derived type overrides it, and GetDependencies below
    /// follows the same rule.
    /// </summary>
    public virtual byte[] GetHashValue()
    {
        throw new NotSupportedException();
    }

    public virtual string[] GetDependencies()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Name, description and company each start from a resource fallback and are replaced only if
    /// their abstract member returns without throwing; any exception from those three is swallowed.
    /// Attributes, Revision and GetVersion are called unguarded, so their exceptions reach the
    /// caller.
    /// </summary>
    public override string ToString()
    {
        string name = ResourceStringTable.GetString(105047377);

        try
        {
            name = Name();
        }
        catch
        {
        }

        string description = ResourceStringTable.GetString(105047410);

        try
        {
            description = Description();
        }
        catch
        {
        }

        string company = ResourceStringTable.GetString(105047178);

        try
        {
            company = Company();
        }
        catch
        {
        }

        return string.Format(CultureInfo.InvariantCulture, ResourceStringTable.GetString(105047203), name, description, company, Attributes(), Revision(), GetVersion());
    }

    /// <summary>
    /// Forwards to the overload below with null options.
    /// </summary>
    public bool TryCreateInfo(out ByteStreamBase info)
    {
        return TryCreateInfo(null, out info);
    }

    /// <summary>
    /// The loader's stream is cast through object, so a null stream gives a null info. The returned
    /// bool is the loader's result, unchanged.
    /// </summary>
    public bool TryCreateInfo(PropertyBag options, out ByteStreamBase info)
    {
        bool result = TryLoad(options, out NotifyingStream stream);
        info = (ByteStreamBase)(object)stream;
        return result;
    }

    /// <summary>
    /// Adds one extra interface id from KnownGuids on top of whatever the base type reports.
    /// </summary>
    public override bool SupportsFormat(Guid id)
    {
        return base.SupportsFormat(id) || id == KnownGuids.GetFifthId();
    }

    /// <summary>
    /// VersionFactory unpacks the integer that PackedVersion returns, and any exception from
    /// PackedVersion is not caught here.
    /// </summary>
    public Version GetVersion()
    {
        return VersionFactory.FromPacked(PackedVersion());
    }

    public virtual int GetPackedVersion()
    {
        return PackedVersion();
    }

    /// <summary>
    /// Only IOException and UnauthorizedAccessException are mapped to an empty string, a null name
    /// also becomes empty, and any other exception propagates. GetDescription and GetCompany follow
    /// the same pattern.
    /// </summary>
    public virtual string GetName()
    {
        try
        {
            string result = Name() ?? string.Empty;
            return result;
        }
        catch (IOException)
        {
            string result = string.Empty;
            return result;
        }
        catch (UnauthorizedAccessException)
        {
            string result = string.Empty;
            return result;
        }
    }

    public virtual string GetDescription()
    {
        try
        {
            string result = Description() ?? string.Empty;
            return result;
        }
        catch (IOException)
        {
            string result = string.Empty;
            return result;
        }
        catch (UnauthorizedAccessException)
        {
            string result = string.Empty;
            return result;
        }
    }

    public virtual string GetCompany()
    {
        try
        {
            string result = Company() ?? string.Empty;
            return result;
        }
        catch (IOException)
        {
            string result = string.Empty;
            return result;
        }
        catch (UnauthorizedAccessException)
        {
            string result = string.Empty;
            return result;
        }
    }

    /// <summary>
    /// Returns 0 when MajorVersion throws IOException or UnauthorizedAccessException, and other
    /// exceptions propagate. The minor and build getters behave the same way.
    /// </summary>
    public virtual int GetMajorVersion()
    {
        try
        {
            int result = MajorVersion();
            return result;
        }
        catch (IOException)
        {
            int result = 0;
            return result;
        }
        catch (UnauthorizedAccessException)
        {
            int result = 0;
            return result;
        }
    }

    public virtual int GetMinorVersion()
    {
        try
        {
            int result = MinorVersion();
            return result;
        }
        catch (IOException)
        {
            int result = 0;
            return result;
        }
        catch (UnauthorizedAccessException)
        {
            int result = 0;
            return result;
        }
    }

    public virtual int GetBuildVersion()
    {
        try
        {
            int result = BuildVersion();
            return result;
        }
        catch (IOException)
        {
            int result = 0;
            return result;
        }
        catch (UnauthorizedAccessException)
        {
            int result = 0;
            return result;
        }
    }
}
