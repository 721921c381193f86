/*
 * Resolves this assembly's localized text by passing a numeric id and fallback text to the base
 * string manager, keyed on this class's type.
 */
using System;
using TELTATRO.CoreKit;

namespace TELTATRO.ProcessManagerWpfKit
{
  internal abstract class LocalizedStrings: StringManager
  {
    public static String Get(Int32 id, String s)
    {
      return StringManager.Get(typeof(LocalizedStrings), id, s);
    }
    public static String Get(StringList langs, Int32 id, String s)
    {
      return StringManager.Get(langs, typeof(LocalizedStrings), id, s);
    }
    public static String GetSL(Int32 id, String s)
    {
      return StringManager.GetSL(typeof(LocalizedStrings), id, s);
    }
  }
}
