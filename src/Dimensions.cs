using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Media;

public sealed class Dimensions
{
	private string _height;

	private string _maximum;

	[JsonPropertyName("480")]
	public string Height
	{
		get
		{
			return _height;
		}
		set
		{
			_height = value;
		}
	}

	[JsonPropertyName("max")]
	public string Maximum
	{
		get
		{
			return _maximum;
		}
		set
		{
			_maximum = value;
		}
	}
}
