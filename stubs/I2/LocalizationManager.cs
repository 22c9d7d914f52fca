// Stand-in for the I2 Localization manager: reads the game's terms from the plain data file
// src/I2/Loc/Terms.txt (embedded in the game, one "Term=Translation" per line). Only English is shipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static Dictionary<string, string> s_Terms;

		public static string CurrentLanguage { get { return "English"; } }

		/** The translation of term in the current language, or an empty string for an unknown term */
		public static string GetTermTranslation(string term)
		{
			if (s_Terms == null)
				s_Terms = LoadTerms();
			string translation;
			return term != null && s_Terms.TryGetValue(term, out translation) ? translation : string.Empty;
		}

		static Dictionary<string, string> LoadTerms()
		{
			var terms = new Dictionary<string, string>();
			Assembly assembly = typeof(LocalizationManager).Assembly;
			string name = Array.Find(assembly.GetManifestResourceNames(), n => n.EndsWith("Loc.Terms.txt"));
			if (name == null)
				return terms;
			using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					int eq = line.IndexOf('=');
					if (eq > 0)
						terms[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
			return terms;
		}
	}
}
