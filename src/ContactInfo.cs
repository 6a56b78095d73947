using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Media;

public sealed class ContactInfo
{
	private string _url;

	private string _email;

	[JsonPropertyName("url")]
	public string Url
	{
		get
		{
			return _url;
		}
		set
		{
			_url = value;
		}
	}

	[JsonPropertyName("email")]
	public string Email
	{
		get
		{
			return _email;
		}
		set
		{
			_email = value;
		}
	}
}
