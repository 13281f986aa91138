/*
 * Keeps tag-to-text pairs in memory and looks them up by tag.
 */
namespace Dallerex.Localization
{
	public class DefaultTextProvider : TextProviderBase
	{
		System.Collections.Generic.Dictionary<string,string> map = new System.Collections.Generic.Dictionary<string, string> ();
		public DefaultTextProvider ()
		{
		}

		public void AddText(string tag, string text)
		{
			// Indexer assignment overwrites, so a repeated tag keeps its latest text.
			map [tag] = text;
		}

		override public string Get (string tag)
		{
			if (map.ContainsKey (tag)) {
				return map [tag];
			}
			// An unknown tag comes back marked, e.g. "title" gives "***title".
			return "***" + tag;
		}
	}
}
