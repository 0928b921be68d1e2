/*
 * The file state of one TempLogger_ level: the semaphore that serialises writes to its file.
 */
using System.Threading;

namespace System;

public class LogFileEntry
{
    public SemaphoreSlim FileLocker { get; } = new SemaphoreSlim(1, 1);
}
