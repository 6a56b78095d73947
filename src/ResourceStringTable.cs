using System.Globalization;

/// <summary>
/// The program's hidden string table. Its data is not in the repository, so each id stands for
/// itself: the text returned is the id's decimal form, a neutral placeholder.
/// </summary>
public static class ResourceStringTable
{
	public static string GetString(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}
}
