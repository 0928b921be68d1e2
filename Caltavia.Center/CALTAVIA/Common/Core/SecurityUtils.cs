/*
 * AES-256 over text through EncryptUtility's AES (CFB-8): the key is the MD5 hex (32 characters) of
 * the given key text, each encryption draws a fresh 16-character IV, and the answer is that IV
 * followed by the Base64 cipher text.
 */
using System.Runtime.CompilerServices;
using CALTAVIA.Entity;

namespace CALTAVIA.Common.Core
{
    public static class SecurityUtils
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result<string> Encrypt_AES256(string src, string key)
        {
            var result = new Result<string>();
            try
            {
                var iv = Guid.NewGuid().ToString("N").Substring(0, 16);
                result.data = iv + Convert.ToBase64String(EncryptUtility.AESEncrypt(src, EncryptUtility.GenerateMD5(key), iv));
                result.isSuccess = true;
            }
            catch (Exception ex)
            {
                result.SetErr("加密失败", ResultCode.C_FAILED, ex);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result<string> Decrypt_AES256(string src, string key)
        {
            var result = new Result<string>();
            try
            {
                result.data = EncryptUtility.AESDecrypt(Convert.FromBase64String(src.Substring(16)), EncryptUtility.GenerateMD5(key), src.Substring(0, 16));
                result.isSuccess = true;
            }
            catch (Exception ex)
            {
                result.SetErr("解密失败", ResultCode.C_FAILED, ex);
            }
            return result;
        }
    }
}
