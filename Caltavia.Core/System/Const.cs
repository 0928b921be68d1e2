/*
 * Fixed sizes shared by the System helpers.
 */
namespace System;

public static class Const
{
    /// <summary>
    /// InnerLockerStorage 的锁槽数量
    /// </summary>
    public const int LockerSlotCount = 128;
}
