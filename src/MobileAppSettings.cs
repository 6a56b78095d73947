/*
 * Wraps a single password string that System.Text.Json reads and writes under the key mobileAppPW.
 */
using System.Text.Json.Serialization;

internal sealed class MobileAppSettings
{
	private string mobileAppPassword;

	[JsonPropertyName("mobileAppPW")]
	public string MobileAppPassword
	{
		get
		{
			return mobileAppPassword;
		}
		set
		{
			mobileAppPassword = value;
		}
	}
}
