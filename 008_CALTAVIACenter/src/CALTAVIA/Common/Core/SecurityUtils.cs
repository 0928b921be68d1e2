/*
 * AES-256 over text: the key is the SHA-256 of the given key text, each encryption draws a fresh
 * IV, and the Base64 answer holds the IV followed by the CBC cipher text.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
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
                using var aes = Create(key);
                aes.GenerateIV();
                var plain = Encoding.UTF8.GetBytes(src);
                using var enc = aes.CreateEncryptor();
                var cipher = enc.TransformFinalBlock(plain, 0, plain.Length);
                result.data = Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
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
                using var aes = Create(key);
                var all = Convert.FromBase64String(src);
                aes.IV = all.Take(16).ToArray();
                using var dec = aes.CreateDecryptor();
                result.data = Encoding.UTF8.GetString(dec.TransformFinalBlock(all, 16, all.Length - 16));
                result.isSuccess = true;
            }
            catch (Exception ex)
            {
                result.SetErr("解密失败", ResultCode.C_FAILED, ex);
            }
            return result;
        }

        static Aes Create(string key)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (var sha = SHA256.Create())
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            return aes;
        }
    }
}
