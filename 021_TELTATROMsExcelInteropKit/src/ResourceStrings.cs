using TELTATRO.CoreKit;

namespace TELTATRO.MsExcelInteropKit
{
    /// <summary>
    /// リソース文字列を提供するクラスの基底クラス。
    /// </summary>
    internal abstract class ResourceStrings : StringManager
    {
        /// <summary>
        /// 指定された識別子に対応する文字列を取得する。
        /// 文字列が形式文字列として使用できる場合は書式情報を削除している。
        /// </summary>
        /// <param name="id">リソース文字列の識別子。</param>
        /// <returns>リソース文字列。
        /// 取得できない場合は空文字列（<see cref="string.Empty" />）。</returns>
        public static new string Get(int id, string s)
        {
            // These methods hide the base versions so that lookups through this class always pass
            // typeof(ResourceStrings) as the resource type.
            return StringManager.Get(typeof(ResourceStrings), id, s);
        }

        /// <summary>
        /// 指定された言語と識別子にもとづいて文字列を取得する。
        /// 文字列が形式文字列として使用できる場合は書式情報を削除している。
        /// </summary>
        /// <param name="langs">言語を示す文字の配列。</param>
        /// <param name="id">リソース文字列の識別子。</param>
        /// <returns>リソース文字列。
        /// 取得できない場合は空文字列（<see cref="string.Empty" />）。</returns>
        public static new string Get(StringList langs, int id, string s)
        {
            // This is the same lookup as the one above, with the given language array passed along
            // unchanged.
            return StringManager.Get(langs, typeof(ResourceStrings), id, s);
        }

        /// <summary>
        /// 指定された識別子に対応する文字列を取得する。
        /// 文字列の改行コードが CRLF に変換されている。
        /// </summary>
        /// <param name="id">リソース文字列の識別子。</param>
        /// <returns>リソース文字列。
        /// 取得できない場合は空文字列（<see cref="string.Empty" />）。</returns>
        public static new string GetSL(int id, string s)
        {
            // This differs from Get only in the StringManager method it calls, and it uses the
            // same resource type.
            return StringManager.GetSL(typeof(ResourceStrings), id, s);
        }
    }
}
