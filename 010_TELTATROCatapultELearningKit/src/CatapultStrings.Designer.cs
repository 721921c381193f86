using TELTATRO.CoreKit;

namespace TELTATRO.CatapultELearningKit
{
	abstract class CatapultStrings : StringManager
	{
		public static string Get(int id, string s)
		{
			return Get(typeof(CatapultStrings), id, s);
		}
		public static string Get(StringList langs, int id, string s)
		{
			return Get(langs, typeof(CatapultStrings), id, s);
		}
		public static string GetSL(int id, string s)
		{
			return GetSL(typeof(CatapultStrings), id, s);
		}

	}
}
