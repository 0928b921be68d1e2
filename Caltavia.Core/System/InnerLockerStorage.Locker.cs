/*
 * One held key of InnerLockerStorage: who holds it (PollID), until when (ReleaseTime, pushed out by
 * LockExpirationMS on each renewal) and the data the holder shares (ExtraData).
 */
using System.Runtime.CompilerServices;

namespace System;

public partial class InnerLockerStorage
{
    double _lockExpirationMS;

    internal class Locker
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Locker(InnerLockerStorage storage, string lockKey, string pollID)
        {
            this.LockKey = lockKey;
            this.PollID = pollID;
            this.LockExpirationMS = storage._lockExpirationMS;
            this.ReleaseTime = DateTime.UtcNow.AddMilliseconds(this.LockExpirationMS);
        }

        public string LockKey { get; }
        public string PollID { get; }
        public double LockExpirationMS { get; }
        public DateTime ReleaseTime { get; set; }
        public object[] ExtraData { get; set; }
    }
}
