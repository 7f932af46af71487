// Stand-in for the I2 localization plug-in: terms come from the game's own Terms.tsv (English and Russian columns).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		static Dictionary<string, string[]> terms;

		/// <summary>English unless PlayerPrefs "I2 Language" says Russian; an unknown term gives an empty string.</summary>
		public static string Get(string term)
		{
			if (terms == null)
			{
				terms = new Dictionary<string, string[]>();
				using (var reader = new StreamReader(typeof(ScriptLocalization).Assembly.GetManifestResourceStream("Game.Terms.tsv")))
					for (string line; (line = reader.ReadLine()) != null;)
					{
						var cells = line.Split('\t');
						terms[cells[0]] = cells;
					}
			}
			int column = PlayerPrefs.GetString("I2 Language", "English") == "Russian" ? 2 : 1;
			return terms.TryGetValue(term, out var row) ? row[column] : string.Empty;
		}
	}
}
