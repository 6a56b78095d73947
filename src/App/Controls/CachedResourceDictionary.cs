/*
 * Shares loaded resource dictionaries by source URI: the first instance given a URI loads it and
 * registers itself in LoadedDictionaries, and later instances merge that registered instance
 * instead of loading the URI again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
namespace App.Controls
{
	public sealed class CachedResourceDictionary : ResourceDictionary
	{
		public static Dictionary<Uri, ResourceDictionary> LoadedDictionaries = new Dictionary<Uri, ResourceDictionary>();

		private Uri source;

		public Uri DictionarySource
		{
			get
			{
				return DesignTimeHelper.aehq() ? base.Source : source;
			}
			set
			{
				if (!(value == null))
				{
					// When this returns true, Source is set directly and no caching happens.
					if (DesignTimeHelper.aehq())
					{
						base.Source = value;
						return;
					}
					source = value;
					if (!LoadedDictionaries.ContainsKey(value))
					{
						base.Source = value;
						LoadedDictionaries.Add(value, this);
					}
					else
					{
						base.MergedDictionaries.Add(LoadedDictionaries[value]);
					}
				}
			}
		}
	}
}
