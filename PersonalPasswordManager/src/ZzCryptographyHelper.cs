/*
 * Encrypts and decrypts strings with .NET symmetric algorithms, giving DES, RC2, TripleDES and
 * Rijndael an encrypt and a decrypt entry point each. Each entry point creates a new provider and
 * uses GetLegalKey and GetLegalIV to turn the caller's key and IV strings into byte arrays of the
 * lengths that provider expects. It then passes the resulting transform to the shared Encrypt or
 * Decrypt. Encrypt turns UTF-8 text into Base64 ciphertext and Decrypt reverses it, so text
 * decrypts only with the same algorithm, key and IV. Errors in the encrypt entry points and in the
 * shared methods come back as an empty string; the decrypt entry points let key-setup errors reach
 * the caller.
 */
using System;
using System.Web;
using System.Text;
using System.Security.Cryptography;
using System.IO;


public  static class ZzCryptographyHelper
{
    #region 加密算法

    #region DES加密
    /// <summary>
    /// 加密字符串
    /// </summary>
    /// <param name="strResource">要加密的字符串</param>
    /// <param name="strKey">密钥</param>
    /// <param name="strIV">初始化向量</param>
    /// <returns></returns>
    public static string DESCryptographyEncrypt(string strResource, string strKey, string strIV)
    {
        // DES uses an 8-byte key and an 8-byte IV, so both strings are fitted to 8 characters. Any
        // error, such as the Key setter rejecting a null from GetLegalKey, returns an empty string
        // instead of throwing.
        try
        {
            //对称加密类的对象
            DESCryptoServiceProvider cDESCryptoService = new DESCryptoServiceProvider();

            //设置密钥及密钥向量
            byte[] KeyBytes = GetLegalKey(strKey, cDESCryptoService);
            byte[] IVBytes = GetLegalIV(strIV, cDESCryptoService);
            // Assigned after GenerateKey and GenerateIV ran inside the helpers, so the provider
            // keeps the values built from the caller's strings, not the random ones.
            cDESCryptoService.Key = KeyBytes;
            cDESCryptoService.IV = IVBytes;

            //实现加密或解密的接口
            ICryptoTransform cCryptoTransform = cDESCryptoService.CreateEncryptor();

            //把字符串放到byte数组中
            return Encrypt(strResource, cCryptoTransform);
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// 解密字符串
    /// </summary>
    /// <param name="strResource">要解密的字符串</param>
    /// <param name="strKey">密钥</param>
    /// <param name="strIV">初始化向量</param>
    /// <returns></returns>
    public static string DESCryptographyDecrypt(string strResource, string strKey, string strIV)
    {
        //对称加密类的对象
        DESCryptoServiceProvider cDESCryptoService = new DESCryptoServiceProvider();

        //设置密钥及密钥向量
        byte[] KeyBytes = GetLegalKey(strKey, cDESCryptoService);
        // Errors here, such as a null key or IV being rejected by the setter, reach the caller
        // because this method has no try block.
        byte[] IVBytes = GetLegalIV(strIV, cDESCryptoService);
        cDESCryptoService.Key = KeyBytes;
        cDESCryptoService.IV = IVBytes;

        //实现加密或解密的接口
        ICryptoTransform cCryptoTransform = cDESCryptoService.CreateDecryptor();

        //把字符串放到byte数组中
        return Decrypt(strResource, cCryptoTransform);
    }
    #endregion

    #region RC2加密
    /// <summary>
    /// 加密字符串
    /// </summary>
    /// <param name="strResource">要加密的字符串</param>
    /// <param name="strKey">密钥</param>
    /// <param name="strIV">初始化向量</param>
    /// <returns></returns>
    public static string RC2CryptographyEncrypt(string strResource, string strKey, string strIV)
    {
        // RC2 keeps its default 128-bit key, so GetLegalKey fits the key string to 16 characters.
        // Example: a 20-character string keeps its first 16, and a 10-character string gets 6
        // spaces added.
        try
        {
            //对称加密类的对象
            RC2CryptoServiceProvider cRC2CryptoService = new RC2CryptoServiceProvider();

            //设置密钥及密钥向量
            byte[] KeyBytes = GetLegalKey(strKey, cRC2CryptoService);
            // RC2 works on 8-byte blocks, so the IV string is fitted to 8 characters.
            byte[] IVBytes = GetLegalIV(strIV, cRC2CryptoService);
            cRC2CryptoService.Key = KeyBytes;
            cRC2CryptoService.IV = IVBytes;

            //实现加密或解密的接口
            ICryptoTransform cCryptoTransform = cRC2CryptoService.CreateEncryptor();

            //把字符串放到byte数组中
            return Encrypt(strResource, cCryptoTransform);
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// 解密字符串
    /// </summary>
    /// <param name="strResource">要解密的字符串</param>
    /// <param name="strKey">密钥</param>
    /// <param name="strIV">初始化向量</param>
    /// <returns></returns>
    public static string RC2CryptographyDecrypt(string strResource, string strKey, string strIV)
    {
        //对称加密类的对象
        RC2CryptoServiceProvider cRC2CryptoService = new RC2CryptoServiceProvider();

        //设置密钥及密钥向量
        byte[] KeyBytes = GetLegalKey(strKey, cRC2CryptoService);
        // Decryption gets the same key and IV only because the same truncate-or-pad steps run on
        // the same strings; a change to one path has to be made in the other as well.
        byte[] IVBytes = GetLegalIV(strIV, cRC2CryptoService);
        cRC2CryptoService.Key = KeyBytes;
        cRC2CryptoService.IV = IVBytes;

        //实现加密或解密的接口
        ICryptoTransform cCryptoTransform = cRC2CryptoService.CreateDecryptor();

        //把字符串放到byte数组中
        return Decrypt(strResource, cCryptoTransform);
    }
    #endregion

    #region 3DES加密
    /// <summary>
    /// 加密字符串
    /// </summary>
    /// <param name="strResource">要加密的字符串</param>
    /// <param name="strKey">密钥</param>
    /// <param name="strIV">初始化向量</param>
    /// <returns></returns>
    public static string TripleDESCryptographyEncrypt(string strResource, string strKey, string strIV)
    {
        // TripleDES defaults to a 24-byte key and an 8-byte IV, so the strings are fitted to those
        // lengths.
        try
        {
            //对称加密类的对象
            TripleDESCryptoServiceProvider cTripleDESCryptoService = new TripleDESCryptoServiceProvider();

            //设置密钥及密钥向量
            byte[] KeyBytes = GetLegalKey(strKey, cTripleDESCryptoService);
            byte[] IVBytes = GetLegalIV(strIV, cTripleDESCryptoService);
            cTripleDESCryptoService.Key = KeyBytes;
            cTripleDESCryptoService.IV = IVBytes;

            //实现加密或解密的接口
            ICryptoTransform cCryptoTransform = cTripleDESCryptoService.CreateEncryptor();

            //把字符串放到byte数组中
            return Encrypt(strResource, cCryptoTransform);
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// 解密字符串
    /// </summary>
    /// <param name="strResource">要解密的字符串</param>
    /// <param name="strKey">密钥</param>
    /// <param name="strIV">初始化向量</param>
    /// <returns></returns>
    public static string TripleDESCryptographyDecrypt(string strResource, string strKey, string strIV)
    {
        //对称加密类的对象
        TripleDESCryptoServiceProvider cTripleDESCryptoService = new TripleDESCryptoServiceProvider();

        //设置密钥及密钥向量
        byte[] KeyBytes = GetLegalKey(strKey, cTripleDESCryptoService);
        byte[] IVBytes = GetLegalIV(strIV, cTripleDESCryptoService);
        cTripleDESCryptoService.Key = KeyBytes;
        cTripleDESCryptoService.IV = IVBytes;

        //实现加密或解密的接口
        ICryptoTransform cCryptoTransform = cTripleDESCryptoService.CreateDecryptor();

        //把字符串放到byte数组中
        return Decrypt(strResource, cCryptoTransform);
    }
    #endregion

    #region Rijndael加密
    /// <summary>
    /// 加密字符串
    /// </summary>
    /// <param name="strResource">要加密的字符串</param>
    /// <param name="strKey">密钥</param>
    /// <param name="strIV">初始化向量</param>
    /// <returns></returns>
    public static string RijndaelCryptographyEncrypt(string strResource, string strKey, string strIV)
    {
        // RijndaelManaged defaults to a 256-bit key and a 128-bit block, so the key string is
        // fitted to 32 characters and the IV string to 16.
        try
        {
            //对称加密类的对象
            RijndaelManaged cRijndaelManaged = new RijndaelManaged();

            //设置密钥及密钥向量
            byte[] KeyBytes = GetLegalKey(strKey, cRijndaelManaged);
            byte[] IVBytes = GetLegalIV(strIV, cRijndaelManaged);
            cRijndaelManaged.Key = KeyBytes;
            cRijndaelManaged.IV = IVBytes;

            //实现加密或解密的接口
            ICryptoTransform cCryptoTransform = cRijndaelManaged.CreateEncryptor();

            //把字符串放到byte数组中
            return Encrypt(strResource, cCryptoTransform);
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// 解密字符串
    /// </summary>
    /// <param name="strResource">要解密的字符串</param>
    /// <param name="strKey">密钥</param>
    /// <param name="strIV">初始化向量</param>
    /// <returns></returns>
    public static string RijndaelCryptographyDecrypt(string strResource, string strKey, string strIV)
    {
        //对称加密类的对象
        RijndaelManaged cRijndaelManaged = new RijndaelManaged();

        //设置密钥及密钥向量
        byte[] KeyBytes = GetLegalKey(strKey, cRijndaelManaged);
        byte[] IVBytes = GetLegalIV(strIV, cRijndaelManaged);
        cRijndaelManaged.Key = KeyBytes;
        cRijndaelManaged.IV = IVBytes;

        //实现加密或解密的接口
        ICryptoTransform cCryptoTransform = cRijndaelManaged.CreateDecryptor();

        //把字符串放到byte数组中
        return Decrypt(strResource, cCryptoTransform);
    }
    #endregion

    #region 得到合法的密钥
    /// <summary>
    /// Calls GenerateKey only to learn how many key bytes the provider uses, then cuts the string
    /// or pads it on the right with spaces to that many characters and takes its ASCII bytes.
    /// Example: for an 8-byte key, "abcdefghij" becomes "abcdefgh" and "abc" becomes "abc" plus
    /// five spaces. Each non-ASCII character becomes '?', so different strings can give the same
    /// key.
    /// </summary>
    private static byte[] GetLegalKey(string strKey, SymmetricAlgorithm cSymmetricAlgorithm)
    {
        try
        {
            Encoding cEncoding = Encoding.ASCII;
            cSymmetricAlgorithm.GenerateKey();
            byte[] KeyBytes = cSymmetricAlgorithm.Key;

            if (strKey.Length >= KeyBytes.Length)
            {
                strKey = strKey.Substring(0, KeyBytes.Length);
            }
            else
            {
                strKey = strKey.PadRight(KeyBytes.Length, ' ');
            }

            return cEncoding.GetBytes(strKey);
        }
        catch
        {
            // A null string makes the Length check throw and ends here as null; the caller's Key
            // setter then rejects that null.
            return null;
        }
    }
    #endregion

    #region 得到合法的向量
    /// <summary>
    /// Same fitting as GetLegalKey, but against the IV length, which equals the algorithm's block
    /// size in bytes.
    /// </summary>
    private static byte[] GetLegalIV(string strIV, SymmetricAlgorithm cSymmetricAlgorithm)
    {
        try
        {
            Encoding cEncoding = Encoding.ASCII;
            cSymmetricAlgorithm.GenerateIV();
            byte[] IVBytes = cSymmetricAlgorithm.IV;

            if (strIV.Length >= IVBytes.Length)
            {
                strIV = strIV.Substring(0, IVBytes.Length);
            }
            else
            {
                strIV = strIV.PadRight(IVBytes.Length, ' ');
            }

            return cEncoding.GetBytes(strIV);
        }
        catch
        {
            return null;
        }
    }
    #endregion

    #region 加密
    /// <summary>
    /// Writes the UTF-8 bytes through the transform into memory and returns the result as Base64,
    /// so the ciphertext can be stored as text. Example: with an 8-byte block and the default PKCS7
    /// padding, 5 input bytes become 8 ciphertext bytes and a 12-character Base64 string.
    /// </summary>
    public static string Encrypt(string strSource, ICryptoTransform cCryptoTransform)
    {
        try
        {
            //把字符串放到byte数组中
            MemoryStream cMemoryStream = new MemoryStream();
            CryptoStream cCryptoStream = new CryptoStream(cMemoryStream, cCryptoTransform, CryptoStreamMode.Write);
            Encoding cEncoding = Encoding.UTF8;
            byte[] bSource = cEncoding.GetBytes(strSource);


            cCryptoStream.Write(bSource, 0, bSource.Length);
            // Must run before ToArray, or the last padded block would be missing from the output.
            cCryptoStream.FlushFinalBlock();
            // Also closes the MemoryStream underneath it, but ToArray still works on a closed
            // MemoryStream.
            cCryptoStream.Close();


            byte[] bDestination = cMemoryStream.ToArray();
            cMemoryStream.Close();


            return Convert.ToBase64String(bDestination);
        }
        catch
        {
            // A null source also ends here, because GetBytes throws on it.
            return "";
        }
    }
    #endregion

    #region 解密
    /// <summary>
    /// Undoes Encrypt: it decodes Base64 to bytes, then reads the plaintext through the transform
    /// with a StreamReader, which decodes UTF-8 by default. Non-Base64 input, a wrong key or bad
    /// padding throws and comes back as an empty string, which looks the same as an encrypted empty
    /// string.
    /// </summary>
    public static string Decrypt(string strSource, ICryptoTransform cCryptoTransform)
    {
        try
        {
            byte[] bSource = Convert.FromBase64String(strSource);


            MemoryStream cMemoryStream = new MemoryStream(bSource, 0, bSource.Length);
            CryptoStream cCryptoStream = new CryptoStream(cMemoryStream, cCryptoTransform, CryptoStreamMode.Read);

            StreamReader cStreamReader = new StreamReader(cCryptoStream);
            String strDestination = cStreamReader.ReadToEnd();


            // Closing the reader also closes the streams under it, so the next two Close calls act
            // on streams that are already closed.
            cStreamReader.Close();
            cCryptoStream.Close();
            cMemoryStream.Close();


            return strDestination;
        }
        catch
        {
            return "";
        }
    }
    #endregion

    #endregion
}
