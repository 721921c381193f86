/*
 * Static shortcuts call the inherited StringManager lookups with this class's type filled in, so
 * callers give only an id, the text and, optionally, a language list.
 */
using TELTATRO.CoreKit;

namespace Service.ProductException.Client
{
	internal abstract class LocalizedStrings : StringManager
	{
		public static string Get(int id, string s)
		{
			return Get(typeof(LocalizedStrings), id, s);
		}

		public static string Get(StringList langs, int id, string s)
		{
			return Get(langs, typeof(LocalizedStrings), id, s);
		}

		public static string GetSL(int id, string s)
		{
			return GetSL(typeof(LocalizedStrings), id, s);
		}
	}
}
