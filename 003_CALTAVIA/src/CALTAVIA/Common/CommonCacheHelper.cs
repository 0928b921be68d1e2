/*
 * Builds a Result whose code is System.EnumData.CODE.SUCCESS cast to int.
 */
using CALTAVIA.Entity;
using CALTAVIA.Infrastructure.Config;

namespace CALTAVIA.Common;

public class CommonCacheHelper
{
    public static Result<object> ConnectTest()
    {
        return new Result<object>() { code=(int)System.EnumData.CODE.SUCCESS};
    }
}
