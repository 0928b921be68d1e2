using System;

namespace CALTAVIA.Entity
{
    /// <summary>
    /// POST请求
    /// </summary>
    [Serializable]
    public class Req_Default : Req_BaseEntity
    {

    }
}
