using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Checks names and texts against the words that may not be used. The words come from the "filter"
/// config (a list of words, or an object whose values are the words); without it no word is
/// filtered.
/// </summary>
public class FilterText
{
	private static FilterText _instance;
	private List<string> words;

	public static FilterText GetInstance()
	{
		if (_instance == null)
			_instance = new FilterText();
		return _instance;
	}

	private List<string> getWords()
	{
		if (words == null || words.Count == 0)
		{
			words = new List<string>();
			object config = ConfigManager.getInstance().getMiniJson("filter");
			IEnumerable<object> list = config is Dictionary<string, object> ? (IEnumerable<object>)(config as Dictionary<string, object>).Values : config as List<object>;
			if (list != null)
			{
				foreach (object word in list)
				{
					if (word != null && word.ToString().Length > 0)
						words.Add(word.ToString());
				}
			}
		}
		return words;
	}

	/// <summary>The text with every filtered word replaced by as many "*". The type is the callers' and filters alike.</summary>
	public string GetFilterStr(string str, int type = 1)
	{
		if (string.IsNullOrEmpty(str))
			return str;
		foreach (string word in getWords())
		{
			if (str.IndexOf(word, System.StringComparison.OrdinalIgnoreCase) >= 0)
				str = System.Text.RegularExpressions.Regex.Replace(str, System.Text.RegularExpressions.Regex.Escape(word), new string('*', word.Length), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}
		return str;
	}

	/// <summary>True for an empty text, a text holding a filtered word, and, for a name, one with blanks or markup brackets.</summary>
	public bool IsInvalid(string str, bool isName = false, int type = 1)
	{
		if (string.IsNullOrEmpty(str) || str.Trim().Length == 0)
			return true;
		if (isName && str.IndexOfAny(new char[] { ' ', '\t', '\n', '\r', '[', ']' }) >= 0)
			return true;
		return GetFilterStr(str, type) != str;
	}
}
