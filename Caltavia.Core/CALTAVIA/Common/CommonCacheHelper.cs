/*
 * Builds a Result whose code is ResultCode.C_SUCCESS.
 */
using CALTAVIA.Entity;

namespace CALTAVIA.Common;

public class CommonCacheHelper
{
    public static Result<object> ConnectTest()
    {
        return new Result<object>() { code=ResultCode.C_SUCCESS};
    }
}
