using System;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// How a string becomes a Url. Relative strings stay relative unless the kind given with them
    /// asks for an absolute address.
    /// </summary>
    [Flags]
    public enum UrlParseOptions
    {
        None = 0,
        AllowNone = None,
        OptionNone = None,
        AllowRelative = 1,
        PreserveFragment = 2,
        NoNormalize = 4,
        KeepUrlPartsEscaped = 8,
        Default = AllowRelative
    }
}
