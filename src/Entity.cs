using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Media;

/// <summary>
/// The identifier is reached through methods rather than a property, so System.Text.Json maps only
/// Name.
/// </summary>
public sealed class Entity
{
	private long _identifier;

	private string _name;

	public long GetIdentifier()
	{
		return _identifier;
	}

	public void SetIdentifier(long identifier)
	{
		_identifier = identifier;
	}

	public string Name
	{
		get
		{
			return _name;
		}
		set
		{
			_name = value;
		}
	}
}
