/*
 * Provides relaxed JSON extension methods and one shared static options object. The options omit
 * null-valued properties when writing, leave characters such as < and > and non-ASCII text
 * unescaped, and format DateTime through DateTimeJsonConverter_. System.Text.Json rejects changes
 * to an options instance once it has been used, so add settings before the first serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
namespace System
{
    /// <summary>
    /// Json序列化/反序列化
    /// - 不可序列化Stream、Task
    /// </summary>
    public static class JsonMapperExtension_
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SerializeRelaxed(this object data)
        {
            return JsonSerializer.Serialize(data, JsonMapperOptions_.commonSerializerOptionsWithRelaxed);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DeserializeRelaxed<T>(this string jsonString)
        {
            return JsonSerializer.Deserialize<T>(jsonString, JsonMapperOptions_.commonSerializerOptionsWithRelaxed);
        }
    }

    /// <summary>
    /// 通用 序列化/反序列化 配置
    /// </summary>
    public static class JsonMapperOptions_
    {
        /// <summary>
        /// json 序列化/反序列化 通用选项
        /// 具备 outHtml 的转义字符；不覆盖；日期格式使用默认规则的访问器选项
        /// ⚠中文/unicode 反序列化出来的tostring，需要再进行 hex转中文 处理
        /// <br/>"emais":"<script>alert(1);<\/script>" - HTML Encode Off
        /// </summary>
        public static JsonSerializerOptions commonSerializerOptionsWithRelaxed = new JsonSerializerOptions()
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, //属性读写阶段中忽略null属性 -- 强推
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, //html不被转义，为了防止行为, 网站端-基础过滤器做兜底
            Converters = {new DateTimeJsonConverter_{TimeToStringFormat =DateTimeFormat.DateTime_Str6 },
                new DateTimeNullableJsonConverter_{TimeToStringFormat =DateTimeFormat.DateTime_Str6 }}, //定制 DateTime 序列化/反序列化过程，统一格式化
        };
    }
}
