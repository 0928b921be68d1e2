/*
 * Builds JSON text from a string-to-string dictionary, either as an object ({"k":"v",...}) or as
 * an array of one-entry objects ([{"k":"v"},...]). isNewline puts each member on its own indented
 * line; isHtml keeps HTML characters (<, >, &, quotes) as written instead of escaping them.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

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
            return GenJson(dic, isNewline, isHtml, false);
        }

        /// <summary>
        /// Dic to Json 数组
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GenJsonArray(IDictionary<string, string> dic, bool isNewline, bool isHtml)
        {
            return GenJson(dic, isNewline, isHtml, true);
        }

        private static string GenJson(IDictionary<string, string> dic, bool isNewline, bool isHtml, bool isArray)
        {
            var opt = new JsonWriterOptions { Indented = isNewline, Encoder = isHtml ? JavaScriptEncoder.UnsafeRelaxedJsonEscaping : JavaScriptEncoder.Default };
            using (var ms = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(ms, opt))
                {
                    if (isArray) writer.WriteStartArray(); else writer.WriteStartObject();
                    foreach (var kv in dic)
                    {
                        if (isArray) writer.WriteStartObject();
                        writer.WriteString(kv.Key, kv.Value);
                        if (isArray) writer.WriteEndObject();
                    }
                    if (isArray) writer.WriteEndArray(); else writer.WriteEndObject();
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
