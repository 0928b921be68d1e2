/*
 * Enum members are turned into display text. Remark returns a member's DescriptionAttribute text
 * and Sign its AffirmAttribute.AffirmValue, both falling back to the member name. Each answer is
 * cached per enum type, member and flag in one process-wide dictionary. AllValue lists the hash
 * code of every member of the enum's type, which for int-based enums is the numeric value.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;

namespace System;

// 提供 静态 或 扩展 的 访问方法、属性
public static class EnumExtension_
{ 
    /// <summary>
    /// Keys look like "Namespace.Color.Red_False". Entries are never removed, and there is one per
    /// member and flag.
    /// </summary>
    private static ConcurrentDictionary<string, string> Cache = new();

    /// <summary>
    /// 获取枚举中字段的·
    /// Description
    /// </summary>
    /// <param name="em"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [return: NotNull]
    public static string Remark(this Enum em) => GetEnumText(em, false);

    /// <summary>
    /// 获取枚举中字段的·
    /// Description + _Sign
    /// </summary>
    /// <param name="em"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [return: NotNull]
    public static string Sign(this Enum em) => GetEnumText(em, true);

    /// <summary>
    /// 获取某个枚举中的 全部枚举项中的  value集合
    /// </summary>
    /// <param name="em"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<int> AllValue(this Enum em) => em.GetType().GetEnumValues().OfType<Enum>().Select(x => x.GetHashCode()).ToList();


    private static string GetEnumText(Enum em, bool sign, bool inherit = true)
    {
        var enumType = em.GetType();
        // A combined flags value such as "Read, Write" gets its own key; no field has that name,
        // so the plain text is cached.
        var cacheKey = $"{enumType.FullName}.{em}_{sign}";
        // ContainsKey and the indexer are separate steps, so two threads can both miss and compute
        // the same entry; both store the same text.
        if (Cache.ContainsKey(cacheKey))
        {
            return Cache[cacheKey] ?? em.ToString();
        }

        var result = em.ToString();
        try
        {
            var field = enumType.GetField(result);
            if (field != null)
            {
                // 获取特性
                var customAttributes = field.GetCustomAttributes(inherit);
                if (!sign)
                {
                    // 备注
                    var desc = customAttributes.OfType<DescriptionAttribute>().FirstOrDefault();
                    if (desc != null)
                        result = desc.Description;
                }
                else
                {
                    // 备注 追加 _Sign  AffirmAttribute 
                    var affirm = customAttributes.OfType<AffirmAttribute>().FirstOrDefault();
                    if (affirm != null)
                        result = affirm.AffirmValue;
                }
            }
        }
        catch { };
        // The result is cached even when reflection threw and the error was swallowed, so that
        // member keeps returning its name.
        Cache[cacheKey] = result;
        return result;
    }
}
