using System.Reflection;

internal sealed class ResourceText2
{
	private static System.Resources.ResourceManager resourceManager;

	private static System.Globalization.CultureInfo culture;

	internal static System.Resources.ResourceManager GetResourceManager()
	{
		System.Resources.ResourceManager manager = resourceManager;
		if (manager == null)
		{
			manager = new System.Resources.ResourceManager(ResourceStringTable.GetString(105079534), typeof(ResourceText2).Assembly);
			resourceManager = manager;
		}
		return manager;
	}

	internal static System.Globalization.CultureInfo GetCulture()
	{
		return culture;
	}

	internal static void SetCulture(System.Globalization.CultureInfo value)
	{
		culture = value;
	}

	internal static string Message01()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105079301), GetCulture());
	}

	internal static string Message02()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105079365), GetCulture());
	}

	internal static string Message03()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105079423), GetCulture());
	}

	internal static string Message04()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105061818), GetCulture());
	}

	internal static string Message05()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105061877), GetCulture());
	}

	internal static string Message06()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105061678), GetCulture());
	}

	internal static string Message07()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105061724), GetCulture());
	}

	internal static string Message08()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105061541), GetCulture());
	}

	internal static string Message09()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105061589), GetCulture());
	}

	internal static string Message10()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105061384), GetCulture());
	}

	internal static string Message11()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105061442), GetCulture());
	}

	internal static string Message12()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105061493), GetCulture());
	}

	internal static string Message13()
	{
		return GetResourceManager().GetString(ResourceStringTable.GetString(105062310), GetCulture());
	}
}
