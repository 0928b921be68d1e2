/*
 * Cache request body carrying a key, a value and an expiry in seconds, plus the inherited
 * AppSecret.
 */
using System;

namespace CALTAVIA.Entity
{
    [Serializable]
    public class Req_CacheModel : Req_BaseEntity
    {
        public string key { get; set; }
        public string value { get; set; }
        /// <summary>
        /// 过期秒数，默认1个小时
        /// </summary>
        public string seconds { get; set; }
    }
}
