using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Math;

namespace System;

public partial class EncryptUtility
{
    /// <summary>
    /// MD5 加密 32位
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string GenerateMD5(string str)
    {
        using MD5 md5 = MD5.Create();
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        byte[] encryptBytes = md5.ComputeHash(bytes);
        // ToHexString writes two characters per byte, so the 16-byte digest becomes 32 lowercase
        // characters; a null str already fails in GetBytes with ArgumentNullException.
        return Convert.ToHexString(encryptBytes).ToLower();
    }

    /// <summary>
    /// SHA1
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string GenerateSHA1(string str)
    {
        using SHA1 sha = SHA1.Create();
        byte[] bytes_in = Encoding.UTF8.GetBytes(str);
        byte[] bytes_out = sha.ComputeHash(bytes_in);
        // Same scheme as GenerateMD5: the 20-byte SHA-1 digest becomes 40 lowercase hex
        // characters.
        return Convert.ToHexString(bytes_out).ToLower();
    }

    /// <summary>
    /// SHA256
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string GenerateSHA256(string str)
    {
        using (SHA256? sha256 = SHA256.Create())
        {
            byte[] bytes_in = Encoding.UTF8.GetBytes(str);
            byte[] bytes_out = sha256.ComputeHash(bytes_in);
            // The 32-byte digest gives 64 lowercase hex characters.
            return Convert.ToHexString(bytes_out).ToLower();
        }
    }

    /// <summary>
    /// AES 加密，无填充值
    /// </summary>
    /// <param name="plainText"></param>
    /// <param name="key">32位固定长度</param>
    /// <param name="iv"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public static byte[] AESEncrypt(string plainText, string key, string iv)
    {
        if (plainText == null || plainText.Length <= 0)
            throw new ArgumentNullException(nameof(plainText));
        if (key == null || key.Length <= 0)
            throw new ArgumentNullException(nameof(key));
        if (iv == null || iv.Length <= 0)
            throw new ArgumentNullException(nameof(iv));

        using (Aes aes = Aes.Create())
        {
            // Key and IV are the raw UTF-8 bytes of the strings, so byte counts must fit AES or
            // the setters throw: 16, 24 or 32 bytes of key and exactly 16 bytes of IV. A
            // 32-character ASCII key selects AES-256; any non-ASCII character takes more than one
            // byte and changes the count.
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(iv);
            aes.Padding = PaddingMode.None;
            var bytes_in = Encoding.UTF8.GetBytes(plainText);
            // CFB with 8-bit feedback works byte by byte, so no padding is needed and the output
            // is as long as the UTF-8 plaintext (5 bytes in, 5 bytes out). The one-shot call takes
            // its own padding argument and IV.
            return aes.EncryptCfb(bytes_in, aes.IV, PaddingMode.None,8);
        }
    }

    /// <summary>
    /// AES 解密，无填充值
    /// </summary>
    /// <param name="cipherText"></param>
    /// <param name="key"></param>
    /// <param name="iv"></param>
    /// <returns></returns>
    public static string AESDecrypt(byte[] cipherText, string key, string iv)
    {
        // Unlike AESEncrypt, cipherText is not checked; key and IV must be the same strings used
        // to encrypt.
        if (key == null || key.Length <= 0)
        {
            throw new ArgumentNullException(nameof(key));
        }
        if (iv == null || iv.Length <= 0)
        {
            throw new ArgumentNullException(nameof(iv));
        }
        using (Aes aes = Aes.Create())
        {
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(iv);
            aes.Padding = PaddingMode.None;
            var bytes_out = aes.DecryptCfb(cipherText, aes.IV, PaddingMode.None, 8);
            // The decrypted bytes are decoded as UTF-8, as AESEncrypt encoded the text.
            return Encoding.UTF8.GetString(bytes_out);
        }
    }

    #region RSA

    /// <summary>
    /// 非对称加密(解密需要 public 和 private)
    /// </summary>
    /// <param name="publicKey">Xml格式，公钥</param>
    /// <param name="privateKey">Xml格式，私钥</param>
    public static void GenerateRsaKeys_XML(out string publicKey, out string privateKey)
    {
        // A new key pair is made on every call. ToXmlString(false) writes only Modulus and
        // Exponent, while true adds P, Q, DP, DQ, InverseQ and D; RsaDecrypt_XML needs the latter.
        using (RSA rsa = RSA.Create())
        {
            publicKey = rsa.ToXmlString(false);
            privateKey = rsa.ToXmlString(true);
        }
    }

    /// <summary>
    /// 非对称加密，Xml格式公钥
    /// </summary>
    /// <param name="publickey"></param>
    /// <param name="content"></param>
    /// <returns></returns>
    public static string RsaEncrypt_XML(string publickey, string content)
    {
        using (RSA rsa = RSA.Create())
        {
            rsa.FromXmlString(publickey);
            byte[] to_en_bts = Encoding.UTF8.GetBytes(content);
            // PKCS#1 v1.5 padding takes 11 bytes of the block, so with a 2048-bit key the content
            // may be at most 245 UTF-8 bytes; longer content throws. The Base64 output is what
            // RsaDecrypt_XML expects.
            return Convert.ToBase64String(rsa.Encrypt(to_en_bts, RSAEncryptionPadding.Pkcs1));
        }
    }

    /// <summary>
    /// 非对称解密，Xml格式私钥
    /// </summary>
    /// <param name="privatekey"></param>
    /// <param name="content"></param>
    /// <returns></returns>
    public static string RsaDecrypt_XML(string privatekey, string content)
    {
        using (RSA rsa = RSA.Create())
        {
            rsa.FromXmlString(privatekey);
            byte[] to_de_bts = Convert.FromBase64String(content);
            // Padding must match RsaEncrypt_XML; a wrong key or bad Base64 throws rather than
            // returning a value.
            return Encoding.UTF8.GetString(rsa.Decrypt(to_de_bts, RSAEncryptionPadding.Pkcs1));
        }
    }

    /// <summary>
    /// 非对称加密(解密需要 public 和 private)
    /// </summary>
    /// <param name="publicKey">Base64格式，公钥</param>
    /// <param name="privateKey">Base64格式，私钥</param>
    public static void GenerateRsaKeys_Base64(out string publicKey, out string privateKey)
    {
        RsaKeyPairGenerator keyPairGenerator = new RsaKeyPairGenerator();
        // BouncyCastle generates the pair with public exponent 3, a 2048-bit modulus and prime
        // certainty 25.
        RsaKeyGenerationParameters keyGenerationParameters = new RsaKeyGenerationParameters(BigInteger.ValueOf(3), new SecureRandom(), 2048, 25);
        keyPairGenerator.Init(keyGenerationParameters);
        var keyPair = keyPairGenerator.GenerateKeyPair();

        var publicKeyParameters = (RsaKeyParameters)keyPair.Public;
        var privateKeyParameters = (RsaPrivateCrtKeyParameters)keyPair.Private;
        // ToByteArrayUnsigned drops the sign byte and gives the unsigned big-endian form the XML
        // tags hold. Exponent 3 is the single byte 0x03, which Base64 writes as "Aw==".
        var modulus = Convert.ToBase64String(publicKeyParameters.Modulus.ToByteArrayUnsigned());
        var exponent = Convert.ToBase64String(publicKeyParameters.Exponent.ToByteArrayUnsigned());
        // The root here is RSAPublicKey, not RSAKeyValue. ToPEM_Public reads only the Modulus and
        // Exponent tags, so RsaEncrypt_Base64 accepts either root.
        publicKey = $"<RSAPublicKey><Modulus>{modulus}</Modulus><Exponent>{exponent}</Exponent></RSAPublicKey>";

        static string ToBase64(BigInteger value) => Convert.ToBase64String(value.ToByteArrayUnsigned());
        // On RsaPrivateCrtKeyParameters, Exponent is the private exponent, so it fills D, while
        // the public exponent fills Exponent and QInv fills InverseQ. These are the tag names
        // ToPEM_Private and XmlToPem_Private read back.
        privateKey = $"<RSAKeyValue><Modulus>{modulus}</Modulus><Exponent>{exponent}</Exponent>"
            + $"<P>{ToBase64(privateKeyParameters.P)}</P><Q>{ToBase64(privateKeyParameters.Q)}</Q>"
            + $"<DP>{ToBase64(privateKeyParameters.DP)}</DP><DQ>{ToBase64(privateKeyParameters.DQ)}</DQ>"
            + $"<InverseQ>{ToBase64(privateKeyParameters.QInv)}</InverseQ><D>{ToBase64(privateKeyParameters.Exponent)}</D></RSAKeyValue>";
    }

    /// <summary>
    /// 非对称加密，Base64格式公钥 
    /// </summary>
    /// <param name="publicKey"></param>
    /// <param name="content"></param>
    /// <returns></returns>
    public static string RsaEncrypt_Base64(string publickey, string content)
    {
        try
        {
            // publickey is XML key text, not bare Base64. ToPEM_Public pulls Modulus and Exponent
            // out of it and writes a PEM public key, which PemReader parses back into a key
            // parameter.
            TextReader publicKeyTextReader = new StringReader(ToPEM_Public(publickey));
            PemReader publicKeyReader = new PemReader(publicKeyTextReader);
            var rsaPublicKeyParameters = (AsymmetricKeyParameter)publicKeyReader.ReadObject();
            RsaEngine rsaEngine = new RsaEngine();

            // Pkcs1Encoding adds PKCS#1 v1.5 padding around the raw RsaEngine, the same padding
            // RsaEncrypt_XML uses. ProcessBlock handles a single block, so content is limited to
            // the key size minus 11 bytes.
            var cipher = new Pkcs1Encoding(rsaEngine);
            cipher.Init(true, rsaPublicKeyParameters);
            var bytes_in = Encoding.UTF8.GetBytes(content);
            var encryptedData = cipher.ProcessBlock(bytes_in, 0, bytes_in.Length);
            return Convert.ToBase64String(encryptedData);
        }
        catch (Exception ex)
        {
            // Any failure, such as a malformed key or content too long for one block, is printed
            // to the console and turned into a null return, so callers must check for null.
            Console.WriteLine(ex.Message);
            return null;
        }
    }

    /// <summary>
    /// 非对称解密，Base64格式私钥
    /// </summary>
    /// <param name="privatekey"></param>
    /// <param name="content"></param>
    /// <returns></returns>
    public static string RsaDecrypt_Base64(string privatekey, string content)
    {
        try
        {
            // ToPEM_Private rebuilds the key from all eight XML tags, so the private XML must
            // carry every component.
            TextReader privateKeyTextReader = new StringReader(ToPEM_Private(privatekey));

            PemReader privateKeyReader = new PemReader(privateKeyTextReader);
            // PemReader reads a block labelled RSA PRIVATE KEY as a whole key pair, so the result
            // is cast to AsymmetricCipherKeyPair and only its Private half is kept.
            var rsaPrivateKeyParameters = ((AsymmetricCipherKeyPair)privateKeyReader.ReadObject()).Private;

            RsaEngine rsaEngine = new RsaEngine();

            var cipher = new Pkcs1Encoding(rsaEngine);
            cipher.Init(false, rsaPrivateKeyParameters);
            var bytes_in = Convert.FromBase64String(content);
            var bytes_out = cipher.ProcessBlock(bytes_in, 0, bytes_in.Length);
            // This reverses RsaEncrypt_Base64, or RsaEncrypt_XML with its matching padding, and
            // decodes UTF-8. A wrong key or bad padding throws, and the catch turns that into
            // null.
            return Encoding.UTF8.GetString(bytes_out);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            return null;
        }
    }

    #region 参考代码

    /// <summary>
    /// Xml格式公钥 转PEM
    /// </summary>
    /// <param name="xml_public"></param>
    /// <returns></returns>
    public static string XmlToPem_Public(string xml_public)
    {
        // The greedy .* in PublicXml_Regex runs from the first Modulus or Exponent opening tag to
        // the last matching closing tag on that line. That span keeps both values, and the per-tag
        // regexes then read each one out of it.
        xml_public = PublicXml_Regex(xml_public);
        string xml_public_modulus = PublicXml_use_Regex("Modulus", xml_public);
        string xml_public_exponent = PublicXml_use_Regex("Exponent", xml_public);
        // BigInteger(1, bytes) reads the decoded bytes as an unsigned big-endian magnitude, the
        // reverse of ToByteArrayUnsigned; false marks the parameters as a public key.
        RsaKeyParameters key = new RsaKeyParameters(false, new BigInteger(1, Convert.FromBase64String(xml_public_modulus)), new BigInteger(1, Convert.FromBase64String(xml_public_exponent)));
        StringBuilder sb = new StringBuilder();
        PemWriter pem_w = new PemWriter(new StringWriter(sb));
        pem_w.WriteObject(key);
        pem_w.Writer.Flush();
        string result = sb.ToString();
        // Removing every newline turns the PEM, header and footer included, into one line.
        // ToPEM_Public instead keeps PemWriter's line breaks.
        result = result.Replace(Environment.NewLine, "");
        return result;
    }

    /// <summary>
    /// Xml格式私钥 转PEM
    /// </summary>
    /// <param name="xml_private"></param>
    /// <returns></returns>
    public static string XmlToPem_Private(string xml_private)
    {
        // Each value is found by its exact opening tag, such as <D>, so D, DP and DQ, or Q and
        // InverseQ, do not collide. The constructor order is modulus, public exponent, private
        // exponent, P, Q, DP, DQ, InverseQ.
        RsaPrivateCrtKeyParameters key = new RsaPrivateCrtKeyParameters(new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("Modulus", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("Exponent", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("D", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("P", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("Q", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("DP", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("DQ", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("InverseQ", xml_private))));
        StringBuilder sb = new StringBuilder();
        PemWriter pem_w = new PemWriter(new StringWriter(sb));
        pem_w.WriteObject(key);
        pem_w.Writer.Flush();
        string result = sb.ToString();
        result = result.Replace(Environment.NewLine, "");
        // After the newlines are removed, the label is forced to RSA PRIVATE KEY; the replacements
        // change nothing if PemWriter already wrote that label.
        result = result.Replace("BEGIN PRIVATE KEY", "BEGIN RSA PRIVATE KEY").Replace("END PRIVATE KEY", "END RSA PRIVATE KEY");
        return result;
    }

    private static string PubXml(string param, string content)
    {
        // Lookbehind and lookahead keep the tags out of Match.Value, so only the text between them
        // is returned. Because . does not cross line breaks, a value must sit on one line with its
        // tags.
        var regx = $"(?<=<{param}>)(.*)(?=<\\/{param}>)";
        Match match = Regex.Match(content, regx);
        return match.Value;
    }

    /// <summary>
    /// Same steps as XmlToPem_Public, but the line breaks stay, because the result goes straight to
    /// PemReader in RsaEncrypt_Base64.
    /// </summary>
    private static string ToPEM_Public(string xml_public)
    {
        //RsaKeyParameters
        xml_public = PublicXml_Regex(xml_public);
        string xml_public_modulus = PublicXml_use_Regex("Modulus", xml_public);
        string xml_public_exponent = PublicXml_use_Regex("Exponent", xml_public);
        RsaKeyParameters key = new RsaKeyParameters(false, new BigInteger(1, Convert.FromBase64String(xml_public_modulus)), new BigInteger(1, Convert.FromBase64String(xml_public_exponent)));
        StringBuilder sb = new StringBuilder();
        PemWriter pem_w = new PemWriter(new StringWriter(sb));
        pem_w.WriteObject(key);
        pem_w.Writer.Flush();
        return sb.ToString();
    }
    /// <summary>
    /// Same conversion as XmlToPem_Private, with the line breaks kept for PemReader in
    /// RsaDecrypt_Base64.
    /// </summary>
    private static string ToPEM_Private(string xml_private)
    {
        //RsaPrivateCrtKeyParameters
        RsaPrivateCrtKeyParameters key = new RsaPrivateCrtKeyParameters(new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("Modulus", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("Exponent", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("D", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("P", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("Q", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("DP", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("DQ", xml_private))),
                            new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(PubXml("InverseQ", xml_private))));
        StringBuilder sb = new StringBuilder();
        PemWriter pem_w = new PemWriter(new StringWriter(sb));
        pem_w.WriteObject(key);
        pem_w.Writer.Flush();

        // PemReader returns a block labelled RSA PRIVATE KEY as an AsymmetricCipherKeyPair, the
        // type RsaDecrypt_Base64 casts to.
        return sb.ToString().Replace("BEGIN PRIVATE KEY", "BEGIN RSA PRIVATE KEY").Replace("END PRIVATE KEY", "END RSA PRIVATE KEY");
    }

    private static string PublicXml_Regex(string content)
    {
        // The alternation lets the match begin at whichever of Modulus or Exponent comes first.
        // The greedy .* then stretches it to the last matching closing tag on that line, and
        // everything outside that span is dropped.
        var regx = "<(Modulus|Exponent)>(.*)<\\/(Modulus|Exponent)>";
        var match = Regex.Match(content, regx);
        return match.Value;
    }
    private static string PublicXml_use_Regex(string param, string content)
    {
        // Same lookaround pattern as PubXml, applied to the span PublicXml_Regex returned.
        var regx = $"(?<=<{param}>)(.*)(?=<\\/{param}>)";
        Match match = Regex.Match(content, regx);
        return match.Value;
    }

    #endregion

    #endregion

    #region 补充

    public static char GetNextChar(char x, int nextNum)
    {
        var xValue = (int)x;
        var nextNumValue = xValue + nextNum;
        // Adds nextNum to the character code and wraps sums above 117 back to start at 65. For
        // example, 115 plus 3 gives 118, which becomes 118 - 118 + 65 = 65, while 110 plus 3 stays
        // 113.
        var newValue = ((nextNumValue) > 117) ? ((nextNumValue - 118) + 65) : nextNumValue;
        return (char)newValue;
    }

    public static char GetNextChar2(char x, int nextNum)
    {
        var xValue = (int)x;
        var nextNumValue = xValue - nextNum;
        // Subtracts nextNum and wraps results below 65 down from 119. For example, 66 minus 3
        // gives 63, which becomes 119 - (65 - 63) = 117, while 70 minus 3 stays 67.
        var newValue = (nextNumValue < 65) ? (119 - (65 - nextNumValue)) : nextNumValue;
        return (char)newValue;
    }

    /// <summary>
    /// 解密字符串
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string ExDecodeStr(string s)
    {
        // The steps run in a fixed order and each feeds the next. Because %20 becomes a space
        // before spaces become '+', both end up as '+' before Au0AtMxEt3, Au0AtMxEt2 and Au0AtMxEt
        // run with 3, 2 and 5.
        s = Reg_Dehtml(s);
        s = s.Replace("%20", " ");
        s = s.Replace(" ", "+");
        s = Au0AtMxEt3(s, 3);
        s = Au0AtMxEt2(s, 2);
        s = Au0AtMxEt(s, 5);
        return s;
    }

    // ExDecodeStr's pieces: the text they would restore is hidden, so they decode nothing.
    private static string Reg_Dehtml(string s) => throw new NotSupportedException("The text of Reg_Dehtml is hidden.");

    private static string Au0AtMxEt(string s, int n) => throw new NotSupportedException("The text of Au0AtMxEt is hidden.");

    private static string Au0AtMxEt2(string s, int n) => throw new NotSupportedException("The text of Au0AtMxEt2 is hidden.");

    private static string Au0AtMxEt3(string s, int n) => throw new NotSupportedException("The text of Au0AtMxEt3 is hidden.");

    public static string MyDecode(string encodeText)
    {
        // Every '$' is skipped and every other character is passed through GetNextChar2 with 3.
        // Four input characters including two '$' therefore give two output characters, each code
        // lowered by 3, or wrapped when it would fall below 65.
        string text = "";
        for (int i = 0; i < encodeText.Length; i++)
        {
            char y = encodeText[i];
            if (y != '$')
            {
                char x = GetNextChar2(y, 3);
                text += x;
            }
        }
        return text;
    }

    public static void MyIOCopy(string pathA, string PathB)
    {
        // The destination folder is created first; a bare file name has an empty directory part
        // and skips this.
        var targetDir = Path.GetDirectoryName(PathB);
        if (!string.IsNullOrEmpty(targetDir) && !Directory.Exists(targetDir))
        {
            Directory.CreateDirectory(targetDir);
        }
        // A missing source file throws FileNotFoundException. The source is read into one buffer
        // sized to its length.
        using (FileStream read = new FileStream(pathA, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            var data = new byte[read.Length];
            while (read.Read(data, 0, data.Length) > 0)
            {
                // The destination opens in Create mode, so copying onto an existing file replaces
                // its content.
                using (FileStream write = new FileStream(PathB, FileMode.Create, FileAccess.Write, FileShare.Write))
                {
                    write.Write(data, 0, data.Length);
                }
            }
        }
    }

    public static string StringToUnicode(string source)
    {
        byte[] bytes = Encoding.Unicode.GetBytes(source);
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < bytes.Length; i += 2)
        {
            stringBuilder.Append("\\u");
            stringBuilder.Append(bytes[i + 1].ToString("x").PadLeft(2, '0'));
            stringBuilder.Append(bytes[i].ToString("x").PadLeft(2, '0'));
        }
        return stringBuilder.ToString();
    }

    public static string UnicodeToString(string source)
    {
        return Regex.Unescape(source);
    }

    #endregion

    #region Base64

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string StringToBase64(string str, bool toUrlSafe = false)
    {
        string base64Str = Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        if (!toUrlSafe)
            return base64Str;
        // The URL-safe form replaces '+' with '-' and '/' with '_' and drops the '=' padding;
        // Base64ToString with inUrlSafe reverses it.
        return base64Str.Replace('+', '-').Replace('/', '_').Replace("=", "");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string Base64ToString(string base64Str, bool inUrlSafe = false)
    {
        if (inUrlSafe)
        {
            base64Str = base64Str.Replace('_', '/').Replace('-', '+');
            // Padding is restored to a multiple of four. A 6-character string gets (4 - 6 % 4) % 4
            // = 2 '=' signs, and an 8-character one gets (4 - 0) % 4 = 0. A length of 1 mod 4
            // still fails in FromBase64String.
            base64Str = base64Str.PadRight(base64Str.Length + (4 - base64Str.Length % 4) % 4, '=');
        }
        // The bytes are decoded as UTF-8, the encoding StringToBase64 uses.
        return Encoding.UTF8.GetString(Convert.FromBase64String(base64Str));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string ByteToBase64(byte[] bys, bool toUrlSafe = false)
    {
        string base64Str = Convert.ToBase64String(bys);
        if (!toUrlSafe)
            return base64Str;
        // Same URL-safe mapping as StringToBase64, applied to raw bytes.
        return base64Str.Replace('+', '-').Replace('/', '_').Replace("=", "");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static byte[] Base64ToByte(string base64Str, bool inUrlSafe = false)
    {
        if (inUrlSafe)
        {
            base64Str = base64Str.Replace('_', '/').Replace('-', '+');
            // Same padding rule as Base64ToString.
            base64Str = base64Str.PadRight(base64Str.Length + (4 - base64Str.Length % 4) % 4, '=');
        }
        return Convert.FromBase64String(base64Str);
    }

    #endregion

    private static string BuildHashStamp(string text)
    {
        // string.GetHashCode is randomised per process in .NET, so the same text gives different
        // stamps across runs. The current UTC millisecond and minute are appended as digits: hash
        // -42, millisecond 7 and minute 30 give "-42730". The two UtcNow reads may fall on
        // different instants.
        return $"{text.GetHashCode()}{DateTime.UtcNow.Millisecond}{DateTime.UtcNow.Minute}";
    }

    private static string FitTo16(string text)
    {
        int length = text.Length;
        if (length == 16)
            return text;
        // Text longer than 16 characters is cut to its first 16.
        if (length > 16)
            return text[..16];
        // Shorter text gets a prefix of leading digits from a random draw below 9,999,999, seeded
        // by the current millisecond, so calls in the same millisecond get the same digits. With
        // 12 characters of text and a draw of 4821733, the result is "4821" followed by the text.
        // The prefix can cover only as many characters as the draw has digits.
        return $"{new Random(DateTime.Now.Millisecond).Next(9999999).ToString()[..(16 - length)]}{text}";
    }

    public static string ByteToHexString(byte[] bytes)
    {

        string returnStr = "";
        foreach (byte b in bytes)
        {
            int decNum = b;
            // Each byte is split into its high half (b / 16) and low half (b % 16), high first:
            // 171 gives 10, then 11, and each is passed to ByteToChar.
            int yushu = decNum % 16;
            int shangshu = decNum / 16;
            returnStr += ByteToChar(shangshu);
            returnStr += ByteToChar(yushu);

        }
        return returnStr;
    }

    /// <summary>
    /// 0-15 转十六进制字符 0-9、A-F
    /// </summary>
    public static char ByteToChar(int value)
    {
        return (char)(value < 10 ? '0' + value : 'A' + value - 10);
    }

    /// <summary>
    /// 十六进制字符 0-9、A-F、a-f 转 0-15
    /// </summary>
    public static int CharToInt(char c)
    {
        if (c >= '0' && c <= '9')
            return c - '0';
        if (c >= 'A' && c <= 'F')
            return c - 'A' + 10;
        if (c >= 'a' && c <= 'f')
            return c - 'a' + 10;
        throw new FormatException($"'{c}' is not a hex digit.");
    }

    public static byte[] HexStringToByte(string hexString)
    {
        string s = hexString;
        // Odd-length input gets a '0' appended, so "ABC" is read as the pairs AB and C0, and the
        // last character becomes the high half of the final byte.
        if (s.Length % 2 == 1)
            s += "0";
        int length = s.Length / 2;
        byte[] bytes = new byte[length];
        for (int i = 0; i < length; i++)
        {
            char c1 = s[2 * i];
            char c2 = s[2 * i + 1];
            int x = CharToInt(c1);
            int y = CharToInt(c2);
            // Each pair is combined as 16 * high + low, the reverse of ByteToHexString: the values
            // 10 and 11 give 171.
            bytes[i] = (byte)(16 * x + y);
        }
        return bytes;
    }

    /// <summary>
    /// Holds only the KeyType enum, whose three members are numbered 0 to 2.
    /// </summary>
    public class NumberMultiConverter
    {
        public enum KeyType
        {
            KEYS_62 = 0,
            KEYS_36 = 1,
            KEYS_58 = 2,
        }
    }
}
