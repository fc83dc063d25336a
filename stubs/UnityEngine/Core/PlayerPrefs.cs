// Stand-in for Unity: UnityEngine.PlayerPrefs (kept in the file PlayerPrefs.txt under Application.persistentDataPath).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values()
		{
			if (s_Values != null) return s_Values;
			s_Values = new Dictionary<string, string>();
			if (File.Exists(FilePath))
			{
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) s_Values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			}
			return s_Values;
		}

		internal static void Forget() { s_Values = null; }

		/// <summary>
		/// Rewrites the whole file on every call; Unity writes to disk only on Save or when the
		/// application quits.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values()[key] = value.ToString();
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in s_Values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string text;
			int value;
			return Values().TryGetValue(key, out text) && int.TryParse(text, out value) ? value : defaultValue;
		}
	}
}
