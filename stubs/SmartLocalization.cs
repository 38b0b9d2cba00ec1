// Replacement for the SmartLocalization asset's LanguageManager and SmartCultureInfo (a store asset, not
// served by any registry): the texts of a language come from Resources/Language.CODE.txt beside the game
// (key=value a line, UTF-8); a language with no file keeps the current one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization
{
	public class SmartCultureInfo
	{
	}

	public class LanguageManager
	{
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance => instance ??= new LanguageManager("en");

		LanguageManager(string code) => ChangeLanguage(code);

		public void ChangeLanguage(string languageCode)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Language." + languageCode + ".txt");
			if (File.Exists(path))
				texts = File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
		}

		public string GetTextValue(string key) => texts.TryGetValue(key, out var text) ? text : null;
	}
}
