using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Media;

/// <summary>
/// System.Text.Json writes Data as a base64 string and Timestamp as an ISO 8601 text value.
/// </summary>
internal sealed class TimedPayload
{
	private byte[] info;

	private DateTime reference;

	[JsonPropertyName(";,....;;...;,;;;;.,.;;;;,;,;..")]
	public byte[] Data
	{
		get
		{
			return info;
		}
		set
		{
			info = value;
		}
	}

	[JsonPropertyName(",..,;..,..;.,.;.;,,..,,.;,,.;.")]
	public DateTime Timestamp
	{
		get
		{
			return reference;
		}
		set
		{
			reference = value;
		}
	}
}
