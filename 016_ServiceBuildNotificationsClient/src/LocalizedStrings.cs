/*
 * Forwards each lookup to the inherited StringManager overloads and adds typeof(LocalizedStrings)
 * as an argument, so callers pass only an id and a string.
 */
namespace Service.BuildNotifications.Client
{
	internal abstract class LocalizedStrings : TELTATRO.CoreKit.StringManager
	{
		public static string Get(int id, string s)
		{
			return Get(typeof(LocalizedStrings), id, s);
		}
		public static string Get(TELTATRO.CoreKit.StringList langs, int id, string s)
		{
			return Get(langs, typeof(LocalizedStrings), id, s);
		}
		public static string GetSL(int id, string s)
		{
			return GetSL(typeof(LocalizedStrings), id, s);
		}
	}
}
