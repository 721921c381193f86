/*
 * Static lookups that forward an id and string to the inherited StringManager overloads, always
 * passing typeof(Strings) as the type argument.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultMarkdownImportKit
{
	// ----- Strings

	internal abstract class Strings : StringManager
	{
		// ----- methods: static

		public static string Get(int id, string s)
		{
		return Get(typeof(Strings), id, s);
		}

		/// <summary>
		/// Same forwarding, with the caller's language list passed through as well.
		/// </summary>
		public static string Get(StringList langs, int id, string s)
		{
		return Get(langs, typeof(Strings), id, s);
		}

		public static string GetSL(int id, string s)
		{
		return GetSL(typeof(Strings), id, s);
		}

		// ----- construction

		protected Strings()
		{
		}
	}
}
