/*
 * Passes typed string lookups to StringManager, using this class's type as the key, with the
 * caller's text as the fallback.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultMarkdownImportUserInterfaceKit
{
  #pragma warning disable 1591
  internal abstract class S : StringManager
  {
    /// <summary>
    /// Returns the string for this id, with s as the fallback text.
    /// </summary>
    public static string Get(int id, string s)
    {
      return StringManager.Get(typeof(S), id, s);
    }

    public static string Get(StringList langs, int id, string s)
    {
      return StringManager.Get(langs, typeof(S), id, s);
    }

    public static string GetSL(int id, string s)
    {
      return StringManager.GetSL(typeof(S), id, s);
    }
  }
  #pragma warning restore 1591
}
