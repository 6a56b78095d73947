/*
 * Maps the JSON "Titles" array onto a list of GameTitle, and Titles stays null if that key is
 * absent.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

public sealed class TitleListResponse
{
	private List<GameTitle> _Titles;
	
	[JsonPropertyName("Titles")]
	public List<GameTitle> Titles
	{
		get
		{
			List<GameTitle> _Titles = this._Titles;
			return _Titles;
		}
		set
		{
			this._Titles = value;
		}
	}
}
