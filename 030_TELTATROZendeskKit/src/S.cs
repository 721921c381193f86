namespace TELTATRO.ZendeskKit
{
	using CoreKit;

	/// <summary>Provides the localized strings of the assembly</summary>
	internal abstract class S : StringManager
	{
		/// <summary />
		public static string Get(int id, string s) => StringManager.Get(typeof(S), id, s);

		/// <summary />
		public static string Get(StringList langs, int id, string s) => StringManager.Get(langs, typeof(S), id, s);

		/// <summary />
		public static string GetSL(int id, string s) => StringManager.GetSL(typeof(S), id, s);

		/// <summary />
		protected S() { }
	}
}
