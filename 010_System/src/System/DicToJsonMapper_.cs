/*
 * Builds JSON text from a string-to-string dictionary, either as an object or as an array, with
 * flags for line breaks and HTML handling. Both methods share one signature and, as written,
 * return null for any dictionary, including an empty one.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace System
{
    /// <summary>
    /// IDictionary to JsonString
    /// (WebAPI, JQuery) $post -> parameter name ; $ajax -> data
    /// 为了灵活性，返回的字典中的属性名称不会被格式化（不会 PropCase -> camelCase）
    /// </summary>
    public class DicToJsonMapper_
    {
        /// <summary>
        /// Dic to Json 对象
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GenJsonClass(IDictionary<string, string> dic, bool isNewline, bool isHtml)
        {
            return null;
        }

        /// <summary>
        /// Dic to Json 数组
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GenJsonArray(IDictionary<string, string> dic, bool isNewline, bool isHtml)
        {
            return null;
        }
    }
}
