/*
 * Test request body that carries a TestId alongside the inherited AppSecret.
 */
using System;

namespace CALTAVIA.Entity
{
    /// <summary>
    /// 接口测试
    /// </summary>
    [Serializable]
    public class Req_TempTest : Req_BaseEntity
    {
        public string TestId { get; set; }
    }
}
