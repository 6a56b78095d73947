/*
 * Options of a RenderInvalidationMetadata; each value is the FrameworkPropertyMetadataOptions
 * flag of the same name, so it is handed to WPF as it is.
 */
using System;

[Flags]
public enum MetadataFlags
{
    AffectsRender = 16
}
