/*
 * Maps each outcome of a trade-copying operation to a fixed integer, with a Chinese message
 * attached through the Display attribute from the imported namespace. The values run without gaps
 * from 0 to 46. Each number is written out explicitly, so reordering members leaves the integer
 * for each code unchanged.
 */
using CALTAVIA.Infrastructure;

namespace CALTAVIA.Entity
{
    /// <summary>
    /// Because C_SUCCESS is 0, a ResultCode that was never assigned, such as default(ResultCode) or
    /// a new field, reads as success.
    /// </summary>
    public enum ResultCode
    {
        [Display("操作成功")]
        C_SUCCESS = 0,

        [Display("操作失败")]
        C_FAILED = 1,

        [Display("参数错误")]
        C_PARAM_ERROR = 2,

        [Display("内部令牌错误")]
        C_F_TOKEN_ERROR = 3,

        [Display("文件重名")]
        C_FILENAME_REPETITIVE = 4,

        [Display("用户不存在")]
        C_NO_USER = 5,

        [Display("密码错误")]
        C_PASSWORD_ERROR = 6,

        [Display("用户已关闭")]
        C_User_DISABLED = 7,

        [Display("用户令牌错误")]
        C_TOKEN_ERROR = 8,

        [Display("用户无权限")]
        C_PERMISSION_FORBID = 9,

        [Display("程序正在退出")]
        C_PROGRAM_EXITING = 10,

        [Display("平台出现重复")]
        C_PLAT_REPETITIVE = 11,

        [Display("平台已包含服务器")]
        C_PLAT_CONTENTSERVER = 12,

        [Display("服务器已包含账号")]
        C_SERVER_CONTENTACCOUNT = 13,

        [Display("服务器出现重复")]
        C_SERVER_REPETITIVE = 14,

        [Display("账号出现重复")]
        C_ACCOUNT_REPETITIVE = 15,

        [Display("账号序号无法生成")]
        C_ACCOUNT_NUMBER_GEN_UNABLE = 16,

        [Display("账号状态已暂停")]
        C_ACCOUNT_STATUS_PAUSE = 17,

        [Display("登录账号已启动/存在")]
        C_ACCOUNT_LOGIN_EXISTING = 18,

        [Display("登录账号已离线，将自动重连-manual_check")]
        C_ACCOUNT_LOGIN_CHECKOFFLINE = 19,

        [Display("账号建立连接失败")]
        C_ACCOUNT_CONNECT_ERROR = 20,

        [Display("登录账号已清理")]
        C_ACCOUNT_LOGOUT_NOTFOUND = 21,

        [Display("例外订单操作")]
        C_EXCEPTIONAL_ORDER_OPERATIONS = 22,

        [Display("账号状态异常")]
        C_ACCOUNT_STATUS_ABNORMAL = 23,

        [Display("账号已风控")]
        C_ACCOUNT_RISK_CTRL = 24,

        [Display("账号净值异常")]
        C_ACCOUNT_EQUITY_ABNORMAL = 25,

        [Display("无关联信号订单")]
        C_NO_ASSOCIATED_ORDER_SIGNAL = 26,

        [Display("跟随订单已重复")]
        C_ORDER_FOLLOW_REPEAT = 27,

        [Display("跟随订单数量限制")]
        C_ORDER_FOLLOW_LIMIT = 28,

        [Display("无关联跟随订单")]
        C_NO_ASSOCIATED_ORDER_FOLLOW = 29,

        [Display("跟随建仓失败")]
        C_FOLLOW_OPEN_FAILD = 30,

        [Display("无映射品种")]
        C_NO_MAPPING_SYMBOL = 31,

        [Display("限定下单手数为0")]
        C_LIMIT_ORDER_LOT_ZERO = 32,

        [Display("账号状态离线")]
        C_ACCOUNT_OFFLINE = 33,

        [Display("发起QC建仓出错")]
        C_ORDER_OPEN_QC_ERROR = 34,

        /// <summary>
        /// Unlike C_ORDER_OPEN_QC_ERROR, this text says the QC open request succeeded and only the
        /// status update failed, so this error does not mean no position was opened;
        /// C_ORDER_CLOSE_QC_UPD_DB_ERROR draws the same line for closing.
        /// </summary>
        [Display("发起QC建仓成功，但状态修改失败")]
        C_ORDER_OPEN_QC_UPD_DB_ERROR = 35,

        [Display("整批平仓全部出错")]
        C_ORDER_BATCH_CLOSE_ERROR_ALL = 36,

        /// <summary>
        /// Goes with the code above: 36 means every close in the batch failed, and 37 means only
        /// some of them did.
        /// </summary>
        [Display("整批平仓存在部分出错")]
        C_ORDER_BATCH_CLOSE_ERROR_PARTIAL = 37,

        [Display("发起QC平仓出错")]
        C_ORDER_CLOSE_QC_ERROR = 38,

        [Display("发起QC平仓成功，但状态修改失败")]
        C_ORDER_CLOSE_QC_UPD_DB_ERROR = 39,

        [Display("拉取历史订单出错")]
        C_PULL_HIS_ORDER_ERROR = 40,

        [Display("获取持仓订单出错")]
        C_GET_OPEN_ORDER_ERROR = 41,

        [Display("获取持仓-账号已离线")]
        C_GET_OPEN_ORDER_OFFLINE = 42,

        [Display("服务器出错")]
        ServerError = 43,

        [Display("没有数据")]
        Not_Data = 44,

        [Display("没有配置服务器")]
        ServerConfigEmpty = 45,

        [Display("全部失败")]
        All_Failed = 46
    }
}
