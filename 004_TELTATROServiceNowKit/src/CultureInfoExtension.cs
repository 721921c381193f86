using System.Collections.Generic;
using System.Globalization;

using TELTATRO.XmlKit;

namespace TELTATRO.ServiceNowKit
{
	public static class CultureInfoExtension
	{
		// https://docs.servicenow.com/bundle/london-platform-user-interface/page/administer/multilingual/reference/r_MultipleLanguageCodes.html
		// https://docs.servicenow.com/bundle/london-application-development/page/script/internationalization/concept/c_UILocaleXML.html
		// https://docs.servicenow.com/bundle/london-platform-administration/page/administer/international/concept/locales.html

		// needed to support SN exceptional locale codes:
		// pt-br to pb, fr-ca to fq, zh-tw to zt, zh-hk to zt, zh-mo to zt,
		// zh to zh, zh-cn to zh, zh-sg to zh, nn-no to nb

		// nn-no not supported by SN -> nb

		static CultureInfoExtension()
		{
			// The platform uses its own codes for these cultures, so they are mapped explicitly;
			// every other culture falls back to its two-letter ISO name.
			OddSNLangCodes[CultureInfoCache.Shared.GetCultureInfo("pt-br")] = "pb";
			OddSNLangCodes[CultureInfoCache.Shared.GetCultureInfo("fr-ca")] = "fq";
			OddSNLangCodes[CultureInfoCache.Shared.GetCultureInfo("zh-tw")] = "zt";
			OddSNLangCodes[CultureInfoCache.Shared.GetCultureInfo("zh-hk")] = "zt";
			OddSNLangCodes[CultureInfoCache.Shared.GetCultureInfo("zh-mo")] = "zt";
			// Neutral, mainland and Singapore Chinese all map to zh; Taiwan, Hong Kong and Macao
			// map to zt.
			OddSNLangCodes[CultureInfoCache.Shared.GetCultureInfo("zh")] = "zh";
			OddSNLangCodes[CultureInfoCache.Shared.GetCultureInfo("zh-cn")] = "zh";
			OddSNLangCodes[CultureInfoCache.Shared.GetCultureInfo("zh-sg")] = "zh";
			// Nynorsk is sent as nb, Bokmål's code.
			OddSNLangCodes[CultureInfoCache.Shared.GetCultureInfo("nn-no")] = "nb";
		}

		/// <summary>
		/// Example: pt-BR gives pb, pt-PT gives pt. Lookup relies on CultureInfo equality, so
		/// culture instances must compare equal to the cached keys.
		/// </summary>
		public static string GetServiceNowLanguageCode(this CultureInfo info)
		{
			if (OddSNLangCodes.ContainsKey(info))
			{
				return OddSNLangCodes[info];
			}

			return info.TwoLetterISOLanguageName;
		}

		private static Dictionary<CultureInfo, string> OddSNLangCodes = new Dictionary<CultureInfo, string>();
	}
}
