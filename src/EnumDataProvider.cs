/*
 * Provides enum choices and a byte scale for WPF binding. EnumDataProvider is an
 * ObjectDataProvider: setting Type adds the enum type as a method parameter, and UseAttributes
 * decides whether that method is looked up on Enum or on this class. GetBrowsableEnumValues
 * reflects over each enum field and returns only values that are browsable and have a description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.CompilerServices;

internal static class ByteExtensions
{
    /// <summary>
    /// Convert the 0 - 255 value from a byte to the 0 - 100 range for binding
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ToPercent(this byte b)
    {
        // Truncates toward zero: 255 gives 100, 128 gives 50 (50.19), and 1 gives 0.
        return (int)(b / 255.0 * 100.0);
    }
}

public sealed class EnumDataProvider : ObjectDataProvider
{
    private Type _type;
    private bool _useAttributes;

    public EnumDataProvider()
    {
        this.MethodName = ResourceStringTable.GetString(105079996);
    }

    public Type Type
    {
        get { return this._type; }
        set
        {
            this._type = value;
            // Each set appends another parameter, so setting Type twice leaves two entries in
            // MethodParameters.
            this.MethodParameters.Add(value);
            // Resets ObjectType to Enum, so setting Type after UseAttributes=true undoes the
            // switch made in UseAttributes; UseAttributes has to be set after Type.
            this.ObjectType = typeof(Enum);
        }
    }

    public bool UseAttributes
    {
        get { return this._useAttributes; }
        set
        {
            this._useAttributes = value;
            // The method named by MethodName is then resolved as a static method on
            // EnumDataProvider instead of on Enum.
            this.ObjectType = value ? typeof(EnumDataProvider) : typeof(Enum);
        }
    }
    /// <summary>
    /// Gets the enum values that are not marked as not browsable with <see cref="BrowsableAttribute"/> and that carry a <see cref="DescriptionAttribute"/>
    /// </summary>
    public static IEnumerable<EnumOption> GetBrowsableEnumValues(Type enumType)
    {
        if (enumType == null)
            throw new ArgumentNullException(ResourceStringTable.GetString(105080012));

        var enumerations = new List<EnumOption>();

        foreach (Enum value in Enum.GetValues(enumType))
        {
            var field = enumType.GetField(value.ToString());

            if (field == null)
                continue;

            // Get the browsable attribute
            var attributes = field.GetCustomAttributes(typeof(BrowsableAttribute), true);

            var trueAttributes = attributes as BrowsableAttribute[];

            // A field with no BrowsableAttribute is included; when there are several, only the
            // first one is checked.
            if (trueAttributes == null || attributes.Length <= 0 || trueAttributes[0].Browsable)
            {
                // Get the description attribute
                attributes = field.GetCustomAttributes(typeof(DescriptionAttribute), true);

                var descriptionAttributes = attributes as DescriptionAttribute[];

                // Values without a DescriptionAttribute are left out even when browsable.
                if (descriptionAttributes != null && attributes.Length > 0)
                {
                    enumerations.Add(new EnumOption
                    {
                        Value = value,
                        Description = descriptionAttributes[0].Description
                    });
                }
            }
        }
        // Built eagerly; an enum with no described, browsable values gives an empty list.
        return enumerations;
    }
}
