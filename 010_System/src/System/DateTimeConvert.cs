/*
 * System.Text.Json converters for DateTime and DateTime?, each carrying an output format string;
 * the serializer calls Read when deserializing, with the reader on the value's token, and Write
 * when serializing. As written, Read yields default(DateTime) or null, Write emits nothing, and
 * the TimeToStringFormat getters return null.
 */
namespace System
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    public class DateTimeJsonConverter_ : JsonConverter<DateTime>
    {
        private string timeToStringFormat;
        /// <summary>
        /// JsonMapperOptions_ assigns DateTime_Str6 here when it builds its options, but the getter
        /// returns null, so that format is never read back.
        /// </summary>
        public string TimeToStringFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return default;
        }

        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        {
            
        }
    }

    /// <summary>
    /// Nullable<DateTime> 格式化 - uses
    /// <example>
    /// <br/>JsonSerializerOptions settings = new()
    /// <br/>{
    /// <br/>PropertyNameCaseInsensitive = true, //名称大小写不敏感
    /// <br/>}.SetDateTimeConvert();              //实体的 DateTime 系列类型属性 设定格式化规则（可按此处需求进行直接 option.Converters.Add）
    /// </example>
    /// </summary>
    public class DateTimeNullableJsonConverter_ : JsonConverter<DateTime?>
    {
        private string timeToStringFormat;
        /// <summary>
        /// 输出时间格式
        /// </summary>
        public string TimeToStringFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Returns null for every token, so a DateTime? property always deserializes to null.
        /// </summary>
        public override DateTime? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return null;
        }
        public override void Write(Utf8JsonWriter writer, DateTime? value, JsonSerializerOptions options)
        {
           
        }
    }
}
