/*
 * Gathers the distinct texts a regex pattern matches in a string, in first-seen order;
 * GetRexString returns the first of them, or an empty string when nothing matches.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Galrarix.Melretra.SW
{
	public class RegularTools
	{
		public static List<string> GetRex(string value, string patterns)
		{
			var rs = Regex.Matches(value, patterns);
			var vs = new List<string>();
			foreach (Match item in rs)
			{
				// Repeated match texts are dropped, so "a1ba1" with pattern "a1" yields one entry.
				if (!vs.Contains(item.Value))
				{
					vs.Add(item.Value);
				}
			}

			return vs;
		}
		public static string GetRexString(string value, string patterns)
		{
			var items = GetRex(value, patterns);
			if (items == null || items.Count == 0)
			{
				return "";
			}
			return items[0];
		}
	}
}
