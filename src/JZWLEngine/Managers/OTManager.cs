// Own code (the maker's missing framework): the text table (OT) the game reads its words from.
//
// OT text format, one entry a line:  key=value
// - the key runs to the first '=', the value is the rest of the line (it may hold '=');
// - in a value, \n stands for a line break; {0}, {1}... are filled from Get's arguments;
// - empty lines and lines starting with '#' are skipped; a later line overwrites an earlier key.
using System.Collections.Generic;

namespace JZWLEngine.Managers
{
	public class OTManager
	{
		private static OTManager _instance = new OTManager();
		public static OTManager instance { get { return _instance; } }

		private Dictionary<string, string> _texts = new Dictionary<string, string>();

		/// <summary>Adds the entries of an OT text to the table.</summary>
		public void AddOT(string text)
		{
			if (text == null)
			{
				return;
			}
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.TrimEnd('\r');
				int eq = line.IndexOf('=');
				if (line.Length == 0 || line[0] == '#' || eq <= 0)
				{
					continue;
				}
				_texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
			}
		}

		/// <summary>The text of key, with args put in; the key itself when the table lacks it.</summary>
		public string GetOT(string key, params object[] args)
		{
			string text;
			if (key == null || !_texts.TryGetValue(key, out text))
			{
				return key;
			}
			if (args != null && args.Length > 0)
			{
				text = string.Format(text, args);
			}
			return text;
		}

		public static string Get(string key, params object[] args)
		{
			return _instance.GetOT(key, args);
		}
	}
}
