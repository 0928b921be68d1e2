/*
 * Small value extensions the trading library calls: text to int, null-or-default tests (of one
 * value or of two), a deep copy through JSON, and a stored server detail as the connection form
 * ServerDetail.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using CALTAVIA.Entity;

namespace CALTAVIA.Infrastructure.Core
{
    public static class CoreExtension
    {
        /// <summary>
        /// 文本转整数（不是整数时为 0）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ToInt(this string src)
        {
            return int.TryParse(src?.Trim(), out var value) ? value : 0;
        }

        /// <summary>
        /// 为 null 或类型默认值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNullOrDefault<T>(this T src)
        {
            return src == null || EqualityComparer<T>.Default.Equals(src, default!);
        }

        /// <summary>
        /// src 与 other 都有值（非 null、非默认值）时为 src，否则为默认值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T IfBothSet<T>(this T src, T other)
        {
            return src.IsNullOrDefault() || other.IsNullOrDefault() ? default! : src;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNullOrEmpty(this string? src)
        {
            return string.IsNullOrEmpty(src);
        }

        /// <summary>
        /// 深拷贝（按公开属性经 JSON 复制）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T ProtoClone<T>(this object src)
        {
            return JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(src, src.GetType()))!;
        }

        /// <summary>
        /// 存储的服务器明细 → 连接用的 ServerDetail
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ServerDetail ToServerDetail(this T_L_PlatSerDetail src)
        {
            return new ServerDetail
            {
                ServerName = src.ServerName,
                ServerHost = src.ServerHost,
                ServerPort = src.ServerPort,
                ServerType = src.ServerType,
                ServerLevel = src.ServerLevel,
                Delay = src.Delay,
            };
        }
    }
}
