using System.IO;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Xunit;

namespace CALTAVIA.Tests.Core;

public class EncryptUtilityTests
{
    [Fact]
    public void Hashes_AreLowercaseHexDigests()
    {
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", EncryptUtility.GenerateMD5("abc"));
        Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", EncryptUtility.GenerateSHA1("abc"));
        Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", EncryptUtility.GenerateSHA256("abc"));
    }

    [Fact]
    public void Aes_IsCfb8WithoutPadding_AndDecryptGivesThePlaintextBack()
    {
        const string key = "0123456789abcdef0123456789abcdef", iv = "fedcba9876543210", text = "账户 pwd-123";
        var plain = Encoding.UTF8.GetBytes(text);
        var cipher = EncryptUtility.AESEncrypt(text, key, iv);

        var cfb8 = new CfbBlockCipher(new AesEngine(), 8);
        cfb8.Init(true, new ParametersWithIV(new KeyParameter(Encoding.UTF8.GetBytes(key)), Encoding.UTF8.GetBytes(iv)));
        var expected = new byte[plain.Length];
        for (var i = 0; i < plain.Length; i++)
            cfb8.ProcessBlock(plain, i, expected, i);

        Assert.Equal(expected, cipher);
        Assert.Equal(text, EncryptUtility.AESDecrypt(cipher, key, iv));
        Assert.Throws<ArgumentNullException>(() => EncryptUtility.AESEncrypt("", key, iv));
    }

    [Fact]
    public void Rsa_XmlKeys_RoundTrip_AlsoThroughTheBouncyCastleEncrypt()
    {
        EncryptUtility.GenerateRsaKeys_XML(out var pub, out var priv);
        Assert.Equal("hello 你好", EncryptUtility.RsaDecrypt_XML(priv, EncryptUtility.RsaEncrypt_XML(pub, "hello 你好")));
        Assert.Equal("hello 你好", EncryptUtility.RsaDecrypt_XML(priv, EncryptUtility.RsaEncrypt_Base64(pub, "hello 你好")));
    }

    [Fact]
    public void Rsa_BouncyCastleKeys_RoundTrip_AndAWrongKeyGivesNull()
    {
        EncryptUtility.GenerateRsaKeys_Base64(out var pub, out var priv);
        var cipher = EncryptUtility.RsaEncrypt_Base64(pub, "secret");
        Assert.Equal("secret", EncryptUtility.RsaDecrypt_Base64(priv, cipher));

        EncryptUtility.GenerateRsaKeys_XML(out _, out var otherPriv);
        Assert.Null(EncryptUtility.RsaDecrypt_Base64(otherPriv, cipher));
        Assert.Null(EncryptUtility.RsaEncrypt_Base64("<RSAKeyValue/>", "secret"));
    }

    [Fact]
    public void XmlToPem_WritesOneLineBlocksOfTheSameKey()
    {
        EncryptUtility.GenerateRsaKeys_XML(out var pub, out var priv);
        var modulus = new Org.BouncyCastle.Math.BigInteger(1, Convert.FromBase64String(
            System.Text.RegularExpressions.Regex.Match(pub, "<Modulus>(.*)</Modulus>").Groups[1].Value));

        var pemPub = EncryptUtility.XmlToPem_Public(pub);
        Assert.DoesNotContain("\n", pemPub);
        var body = pemPub.Replace("-----BEGIN PUBLIC KEY-----", "").Replace("-----END PUBLIC KEY-----", "");
        Assert.Equal(modulus, ((RsaKeyParameters)PublicKeyFactory.CreateKey(Convert.FromBase64String(body))).Modulus);

        var pemPriv = EncryptUtility.XmlToPem_Private(priv);
        Assert.DoesNotContain("\n", pemPriv);
        Assert.StartsWith("-----BEGIN RSA PRIVATE KEY-----", pemPriv);
        Assert.EndsWith("-----END RSA PRIVATE KEY-----", pemPriv);
    }

    [Fact]
    public void Hex_RoundTrips_AndAnOddLengthGetsATrailingZero()
    {
        var bytes = new byte[] { 0x00, 0xAB, 0x7F, 0xFF };
        Assert.Equal("00AB7FFF", EncryptUtility.ByteToHexString(bytes));
        Assert.Equal(bytes, EncryptUtility.HexStringToByte("00ab7fff"));
        Assert.Equal(new byte[] { 0xAB, 0xC0 }, EncryptUtility.HexStringToByte("ABC"));
    }

    [Fact]
    public void Base64_AndUrlSafeBase64_RoundTrip()
    {
        Assert.Equal("-_8", EncryptUtility.ByteToBase64(new byte[] { 0xFB, 0xFF }, true));
        Assert.Equal("+/8=", EncryptUtility.ByteToBase64(new byte[] { 0xFB, 0xFF }));
        Assert.Equal(new byte[] { 0xFB, 0xFF }, EncryptUtility.Base64ToByte("-_8", true));

        const string text = "中文?>>~";
        var safe = EncryptUtility.StringToBase64(text, true);
        Assert.DoesNotMatch("[+/=]", safe);
        Assert.Equal(text, EncryptUtility.Base64ToString(safe, true));
        Assert.Equal(text, EncryptUtility.Base64ToString(EncryptUtility.StringToBase64(text)));
    }

    [Fact]
    public void Unicode_AndMyDecode()
    {
        Assert.Equal("\\u4e2d\\u0041", EncryptUtility.StringToUnicode("中A"));
        Assert.Equal("中A", EncryptUtility.UnicodeToString("\\u4e2d\\u0041"));
        // '$' is skipped, each other character goes down by 3 and wraps below 'A' from 119.
        Assert.Equal("ABu", EncryptUtility.MyDecode("$D$E$B"));
    }

    [Fact]
    public void MyIOCopy_CreatesTheFolder_AndReplacesAnExistingFile()
    {
        var dir = Path.Combine(Path.GetTempPath(), "caltavia-iocopy-" + Guid.NewGuid().ToString("N"));
        try
        {
            Directory.CreateDirectory(dir);
            var src = Path.Combine(dir, "a.txt");
            var dest = Path.Combine(dir, "sub", "b.txt");
            File.WriteAllText(src, "abc");
            EncryptUtility.MyIOCopy(src, dest);
            Assert.Equal("abc", File.ReadAllText(dest));
            File.WriteAllText(src, "xy");
            EncryptUtility.MyIOCopy(src, dest);
            Assert.Equal("xy", File.ReadAllText(dest));
            Assert.Throws<FileNotFoundException>(() => EncryptUtility.MyIOCopy(Path.Combine(dir, "none.txt"), dest));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
