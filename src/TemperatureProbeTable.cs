/*
 * The temperature probe record (SMBIOS type 28), laid out as SmbiosTables.MeasurementProbe.
 */
using App;

public sealed class TemperatureProbeTable : ValueHolder<SmbiosTables.MeasurementProbe>
{
}
