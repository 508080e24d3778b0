/*
 * Plain data shapes for a language dictionary payload: a language, an update stamp and key/value
 * entries.
 */
namespace BrideLor
{
	public class DictionaryResponse
	{
		public string Language { get; set; }
		public string LastUpdate { get; set; }
		public DictionaryEntry[] Entries { get; set; }
	}

	public class DictionaryEntry
	{
		public string Key { get; set; }
		public string Value { get; set; }
	}
}
