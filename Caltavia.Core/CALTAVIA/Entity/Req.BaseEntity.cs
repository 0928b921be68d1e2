/*
 * Base request body; every derived request inherits its AppSecret field.
 */
using System;

namespace CALTAVIA.Entity
{
    [Serializable]
    public class Req_BaseEntity
    {
        /// <summary>
        /// 验证秘钥
        /// </summary>
        public string AppSecret { get; set; }
    }
}
