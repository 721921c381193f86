/*
 * Hides StringManager's lookups behind versions that pass typeof(LocalizedStrings), so the string
 * ids used in this kit resolve against this class; each call supplies an id and a default text.
 */
using System.CodeDom.Compiler;
using TELTATRO.CoreKit;


namespace TELTATRO.MsExcelKit
{	
	abstract class LocalizedStrings : StringManager
	{
		public static new string Get(int id, string s)
		{
			return StringManager.Get(typeof(LocalizedStrings), id, s);
		}

		public static new string Get(StringList langs, int id, string s)
		{
			return StringManager.Get(langs, typeof(LocalizedStrings), id, s);
		}

		public static new string GetSL(int id, string s)
		{
			return StringManager.GetSL(typeof(LocalizedStrings), id, s);
		}
	}
}
