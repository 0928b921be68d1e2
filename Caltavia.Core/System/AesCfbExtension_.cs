/*
 * One-shot AES in CFB mode with 8-bit feedback, as EncryptUtility calls it (Aes.EncryptCfb /
 * DecryptCfb of newer frameworks). Built over ECB one byte at a time, so the output is as long as
 * the input and no padding is needed.
 */
using System.Security.Cryptography;

namespace System;

public static class AesCfbExtension_
{
    public static byte[] EncryptCfb(this Aes aes, byte[] plaintext, byte[] iv, PaddingMode paddingMode = PaddingMode.None, int feedbackSizeInBits = 8)
        => Cfb8(aes, plaintext, iv, paddingMode, feedbackSizeInBits, true);

    public static byte[] DecryptCfb(this Aes aes, byte[] ciphertext, byte[] iv, PaddingMode paddingMode = PaddingMode.None, int feedbackSizeInBits = 8)
        => Cfb8(aes, ciphertext, iv, paddingMode, feedbackSizeInBits, false);

    private static byte[] Cfb8(Aes aes, byte[] input, byte[] iv, PaddingMode paddingMode, int feedbackSizeInBits, bool encrypt)
    {
        if (feedbackSizeInBits != 8 || paddingMode != PaddingMode.None)
            throw new NotSupportedException("Only CFB-8 without padding is supported.");
        if (input == null)
            throw new ArgumentNullException(nameof(input));

        using var ecb = Aes.Create();
        ecb.Mode = CipherMode.ECB;
        ecb.Padding = PaddingMode.None;
        using var encryptor = ecb.CreateEncryptor(aes.Key, null);

        var register = (byte[])iv.Clone();
        var keystream = new byte[register.Length];
        var output = new byte[input.Length];
        for (var i = 0; i < input.Length; i++)
        {
            encryptor.TransformBlock(register, 0, register.Length, keystream, 0);
            output[i] = (byte)(input[i] ^ keystream[0]);
            // The register shifts one byte left and takes in the ciphertext byte.
            Buffer.BlockCopy(register, 1, register, 0, register.Length - 1);
            register[register.Length - 1] = encrypt ? output[i] : input[i];
        }
        return output;
    }
}
