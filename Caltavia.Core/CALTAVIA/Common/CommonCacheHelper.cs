/*
 * Builds a Result whose code is EnumData_.CODE.SUCCESS cast to int.
 */
using CALTAVIA.Entity;

namespace CALTAVIA.Common;

public class CommonCacheHelper
{
    public static Result<object> ConnectTest()
    {
        return new Result<object>() { code=(int)EnumData_.CODE.SUCCESS};
    }
}
