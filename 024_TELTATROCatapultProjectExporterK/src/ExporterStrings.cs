/*
 * Forwards every string lookup to the StringManager base helpers, passing typeof(ExporterStrings)
 * along with each id and s.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectExporterKit
{
	abstract class ExporterStrings : StringManager
	{

		public static string Get(int id, string s)
		{
			return Get(typeof(ExporterStrings), id, s);
		}

		public static string Get(StringList langs, int id, string s)
		{
			return Get(langs, typeof(ExporterStrings), id, s);
		}

		public static string GetSL(int id, string s)
		{
			return GetSL(typeof(ExporterStrings), id, s);
		}
	}
}
