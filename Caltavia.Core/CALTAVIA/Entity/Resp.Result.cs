/*
 * Wraps any response payload with a status flag, a code and an optional remark. Each constructor
 * given a code sets Status and stores code.ToString() as Code, and those given data also set Data.
 * Success and Message are computed when read: Success maps Status to "Success" or "Error", and
 * Message just returns Code.
 */
using System;

namespace CALTAVIA.Entity
{
    /// <summary>
    /// 全局HTTP返回模型
    /// </summary>
    [Serializable]
    public class Result<T>
    {
        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        public Result()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="status">请求状态</param>
        /// <param name="code">返回业务代码</param>
        public Result(bool status, ResultCode code)
        {
            this.Status = status;
            // Only the string form is stored, so the ResultCode value itself is not kept on the
            // object.
            this.Code = code.ToString();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="status">请求状态</param>
        /// <param name="code">返回业务代码</param>
        /// <param name="data">数据模型</param>
        public Result(bool status, ResultCode code,T data)
        {
            this.Status = status;
            this.Code = code.ToString();
            // Under the other constructor, Data stays at default(T), which is null for reference
            // types.
            this.Data = data;
        }
        /// <summary>
        /// 构造函数：状态由代码得出（C_SUCCESS 为成功）
        /// </summary>
        /// <param name="code">返回业务代码</param>
        public Result(ResultCode code) : this(code == ResultCode.C_SUCCESS, code)
        {
        }
        /// <summary>
        /// 构造函数：说明 + 代码（C_SUCCESS 为成功）
        /// </summary>
        public Result(string desc, ResultCode code) : this(code == ResultCode.C_SUCCESS, code)
        {
            this.Remark = desc;
        }
        /// <summary>
        /// 构造函数：说明 + 代码 + 数据（C_SUCCESS 为成功）
        /// </summary>
        public Result(string desc, ResultCode code, T data) : this(code == ResultCode.C_SUCCESS, code, data)
        {
            this.Remark = desc;
        }

        #endregion
        /// <summary>
        /// 状态字段（成功 true / 失败 false）
        /// </summary>
        public bool Status { get; set; } = true;
        /// <summary>
        /// 成功字段（成功 Success/ 失败 Error）
        /// </summary>
        public string Success { get { return this.Status ? "Success" : "Error"; } }
        /// <summary>
        /// 响应代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 响应代码（Code 所存名称的枚举值；未赋值时为 C_SUCCESS）；赋值时状态随之（C_SUCCESS 为成功）
        /// </summary>
        public ResultCode code
        {
            get { return Enum.TryParse(this.Code, out ResultCode value) ? value : default; }
            set { this.Code = value.ToString(); this.Status = value == ResultCode.C_SUCCESS; }
        }
        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message { get { return this.Code; } }
        /// <summary>
        /// 数据主体
        /// </summary>
        public T Data { get { return data; } set { data = value; } }
        /// <summary>
        /// 数据主体（Data 的字段形式，值类型数据可逐项赋值）
        /// </summary>
        public T data;
        /// <summary>
        /// 是否成功（Status）
        /// </summary>
        public bool isSuccess { get { return this.Status; } set { this.Status = value; } }
        /// <summary>
        /// 说明（Remark）
        /// </summary>
        public string desc { get { return this.Remark; } set { this.Remark = value; } }
        /// <summary>
        /// 说明（Remark）
        /// </summary>
        public string msg { get { return this.Remark; } set { this.Remark = value; } }
        /// <summary>
        /// 记为失败：说明、代码，及异常的信息
        /// </summary>
        public void SetErr(string desc, ResultCode code, Exception ex = null)
        {
            this.Status = false;
            this.code = code;
            this.Remark = ex == null ? desc : $"{desc}: {ex.Message}";
        }
        /// <summary>
        /// 其他信息
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 是否成功（Status）
        /// </summary>
        public bool IsSucceed { get { return this.Status; } }
        /// <summary>
        /// 记为失败（C_FAILED），说明存入 Remark
        /// </summary>
        public void fail(string desc = null)
        {
            this.code = ResultCode.C_FAILED;
            this.Remark = desc;
        }
        /// <summary>
        /// 记为成功（C_SUCCESS）并存入数据
        /// </summary>
        public void strong(T data)
        {
            this.code = ResultCode.C_SUCCESS;
            this.data = data;
        }
        /// <summary>
        /// 成功结果（C_SUCCESS）
        /// </summary>
        public static Result<T> CreateSuccessResult()
        {
            return new Result<T>(ResultCode.C_SUCCESS);
        }
        /// <summary>
        /// 失败结果，带上一步的提示信息（Message 即所给信息）
        /// </summary>
        public static Result<T> CreateFailedResult(string message)
        {
            return new Result<T>(false, ResultCode.C_FAILED) { Code = message };
        }
    }
}
