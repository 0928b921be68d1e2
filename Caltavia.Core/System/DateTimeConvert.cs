/*
 * System.Text.Json converters for DateTime and DateTime?, each carrying an output format string;
 * the serializer calls Read when deserializing, with the reader on the value's token, and Write
 * when serializing. Read takes a formatted date, a number or a "/Date(ms)/" string (through
 * DateTimeParse_.StringToTime); Write emits the date as a string in TimeToStringFormat.
 */
namespace System
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    public class DateTimeJsonConverter_ : JsonConverter<DateTime>
    {
        private string timeToStringFormat;
        /// <summary>
        /// JsonMapperOptions_ assigns DateTime_Str6 here when it builds its options.
        /// </summary>
        public string TimeToStringFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return timeToStringFormat; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { timeToStringFormat = value; }
        }

        /// <summary>
        /// A JSON null reads as default(DateTime).
        /// </summary>
        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
                return default;
            string src = reader.TokenType == JsonTokenType.Number ? reader.GetInt64().ToString(CultureInfo.InvariantCulture) : reader.GetString();
            return DateTimeParse_.StringToTime(ref src);
        }

        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString(TimeToStringFormat, CultureInfo.InvariantCulture));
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
            get { return timeToStringFormat; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { timeToStringFormat = value; }
        }

        /// <summary>
        /// A JSON null or an empty string reads as null.
        /// </summary>
        public override DateTime? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
                return null;
            string src = reader.TokenType == JsonTokenType.Number ? reader.GetInt64().ToString(CultureInfo.InvariantCulture) : reader.GetString();
            return string.IsNullOrWhiteSpace(src) ? null : DateTimeParse_.StringToTime(ref src);
        }
        public override void Write(Utf8JsonWriter writer, DateTime? value, JsonSerializerOptions options)
        {
            if (value.HasValue)
                writer.WriteStringValue(value.Value.ToString(TimeToStringFormat, CultureInfo.InvariantCulture));
            else
                writer.WriteNullValue();
        }
    }
}
