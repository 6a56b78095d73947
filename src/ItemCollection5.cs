/*
 * Holds the parsed hardware description tables: a version header and a list of records, both
 * filled on first access by ParseTables. Header and GetItems each trigger that parse when their
 * own field is still empty, and EnumerateItems filters the list by exact record type. Parsers maps
 * each table type to an activator built from the record class that reads it, and all instances
 * share it.
 */
using System;
using System.Collections.Generic;
using App;

/// <summary>
/// The collection of hardware table records
/// </summary>
public sealed partial class ItemCollection5 : ContentBlock
{
    /// <summary>
    /// Null until parsed; it is nullable so the unparsed state is distinct from a default version
    /// value.
    /// </summary>
    private SmbiosTables.SmbiosVersionInfo? header;
    /// <summary>
    /// Null until parsed; GetItems returns this same list, not a copy.
    /// </summary>
    private List<FrameReader> items;

    /// <summary>
    /// Static and not readonly, so one map serves every instance; each entry wraps a record class
    /// in FrameReader.ParserActivator.
    /// </summary>
    private static Dictionary<SmbiosTables.TableType, FrameReader.ParserActivator> Parsers = new Dictionary<SmbiosTables.TableType, FrameReader.ParserActivator>
    {
        { SmbiosTables.TableType.Bios, new FrameReader.ParserActivator(typeof(ProductInfo)) },
        { SmbiosTables.TableType.System, new FrameReader.ParserActivator(typeof(PluginMetadata)) },
        { SmbiosTables.TableType.Baseboard, new FrameReader.ParserActivator(typeof(BaseboardTable)) },
        { SmbiosTables.TableType.Chassis, new FrameReader.ParserActivator(typeof(LocalizedStrings)) },
        { SmbiosTables.TableType.Processor, new FrameReader.ParserActivator(typeof(ProcessorTable)) },
        { SmbiosTables.TableType.MemoryController, new FrameReader.ParserActivator(typeof(MemoryControllerTable)) },
        { SmbiosTables.TableType.MemoryModule, new FrameReader.ParserActivator(typeof(MemoryModuleTable)) },
        { SmbiosTables.TableType.PortConnector, new FrameReader.ParserActivator(typeof(LocalizedTextProvider)) },
        { SmbiosTables.TableType.SystemSlots, new FrameReader.ParserActivator(typeof(DisplayNameProvider)) },
        { SmbiosTables.TableType.OnboardDevices, new FrameReader.ParserActivator(typeof(OnboardDevicesTable)) },
        { SmbiosTables.TableType.OemStrings, new FrameReader.ParserActivator(typeof(NameListProvider)) },
        { SmbiosTables.TableType.SystemConfigurationOptions, new FrameReader.ParserActivator(typeof(OptionNameProvider)) },
        { SmbiosTables.TableType.BiosLanguage, new FrameReader.ParserActivator(typeof(TextSettingProvider)) },
        { SmbiosTables.TableType.GroupAssociations, new FrameReader.ParserActivator(typeof(DisplayNameProvider2)) },
        { SmbiosTables.TableType.MemoryDevice, new FrameReader.ParserActivator(typeof(MetadataReader4)) },
        { SmbiosTables.TableType.PortableBattery, new FrameReader.ParserActivator(typeof(PortableBatteryTable)) },
        { SmbiosTables.TableType.VoltageProbe, new FrameReader.ParserActivator(typeof(VoltageProbeTable)) },
        { SmbiosTables.TableType.CoolingDevice, new FrameReader.ParserActivator(typeof(LocalizedDescriptionProvider)) },
        { SmbiosTables.TableType.TemperatureProbe, new FrameReader.ParserActivator(typeof(TemperatureProbeTable)) },
        { SmbiosTables.TableType.ElectricalCurrentProbe, new FrameReader.ParserActivator(typeof(CurrentProbeTable)) },
        { SmbiosTables.TableType.ManagementDevice, new FrameReader.ParserActivator(typeof(ItemDescriptionProvider)) },
        { SmbiosTables.TableType.ManagementDeviceComponent, new FrameReader.ParserActivator(typeof(DescriptionProvider)) },
        { SmbiosTables.TableType.SystemPowerSupply, new FrameReader.ParserActivator(typeof(ResourceTextProvider)) },
        { SmbiosTables.TableType.AdditionalInformation, new FrameReader.ParserActivator(typeof(GameItemProvider)) },
        { SmbiosTables.TableType.OnboardDevicesExtended, new FrameReader.ParserActivator(typeof(OnboardDevicesExtendedTable)) }
    };

    /// <summary>
    /// The version information of the tables
    /// </summary>
    public SmbiosTables.SmbiosVersionInfo Header
    {
        get
        {
            // Parses on first read; if header still has no value afterward, .Value throws
            // InvalidOperationException.
            if (!header.HasValue)
            {
                ParseTables();
            }
            return header.Value;
        }
    }

    /// <summary>
    /// All records of the tables
    /// </summary>
    public IList<FrameReader> GetItems()
    {
        // Checks only items, so either accessor can trigger ParseTables when its own field is
        // null.
        if (items == null)
        {
            ParseTables();
        }
        return items;
    }

    /// <summary>
    /// The records whose type is exactly <typeparamref name="T"/>
    /// </summary>
    public IEnumerable<T> EnumerateItems<T>() where T : FrameReader
    {
        // Runs lazily through yield: GetItems, and any parse it causes, happens at the first
        // MoveNext, not when EnumerateItems is called.
        Type type = typeof(T);
        foreach (FrameReader item in GetItems())
        {
            // Compares types exactly, so subclasses of T are skipped;
            // EnumerateItems<MetadataReader4> yields only records created as MetadataReader4.
            if (item.GetType() == type)
            {
                yield return (T)item;
            }
        }
    }
}
