/*
 * Keeps integers and strings in tamper-checked form, both in memory and in PlayerPrefs. A saved
 * value is written twice around a delimiter, then encrypted with Rijndael and Base64-encoded.
 * Loading decrypts the text and accepts it only when both copies match; otherwise it falls back to
 * the type's default. AntiHackInt also holds its live value as two XOR-masked copies, one fixed
 * and one random per instance, and reads 0 when they disagree. Subclasses call SaveToDisc and
 * LoadFromDisc with a parser for their type.
 */
using System;
using UnityEngine;

public abstract class AntiHackBase <T>
{
    private string m_key;
    const string DELIMITER = "|::AAA::|";
    public AntiHackBase()
    {
        // Goes through the abstract property, so the subclass setter runs here; C# runs subclass
        // field initializers, such as AntiHackInt's random mask, before this base constructor.
        this.p_value = default(T);
    }

    public AntiHackBase(string key) : this()
    {
        this.m_key = key;
    }

    public abstract T p_value { get; set; }
    public abstract void SaveToPrefs();
    public abstract void LoadFromPrefs();

    protected void SaveToDisc()
    {
        SimpleAES encerypt = new SimpleAES();
        // Example: a value of 42 is stored as the encryption of 42|::AAA::|42.
        string savedString = encerypt.Encrypt(p_value.ToString() + DELIMITER + p_value.ToString());
        PlayerPrefs.SetString(m_key, savedString);
    }
    public delegate T ParserDelegate(string val);

    protected void LoadFromDisc(ParserDelegate ParserFunc)
    {
        SimpleAES encerypt = new SimpleAES();
        // The fallback is two raw delimiters, which Base64 ciphertext can't equal, so it marks a
        // missing key and yields the default without a cheat log.
        string dataString = PlayerPrefs.GetString(m_key, DELIMITER + DELIMITER);
        if (dataString.Equals(DELIMITER + DELIMITER))
        {
            p_value = default(T);
            return;
        }
        // A value the game didn't write fails to decode and is rejected like differing copies.
        string decString = "";
        try
        {
            decString = encerypt.Decrypt(dataString);
        }
        catch (FormatException) { }
        catch (System.Security.Cryptography.CryptographicException) { }
        // RemoveEmptyEntries means an empty string value splits to no entries, so it loads as the
        // default and is logged like a mismatch.
        string[] decryptString = decString.Split(new string[] { DELIMITER }, StringSplitOptions.RemoveEmptyEntries);

        if (decryptString.Length < 2 || !decryptString[0].Equals(decryptString[1]))
        {
            p_value = default(T);
            if (decryptString.Length < 2)
            {
                Debug.LogError("CHEATER ");
            }
            else
            {
                Debug.LogError("CHEATER " + decryptString[0] + "::" + decryptString[1]);
            }
            return;
        }

        p_value = ParserFunc(decryptString[0]);
    }

}

public class AntiHackInt : AntiHackBase<int>
{
    /// <summary>
    /// A per-instance random mask that is never saved, so only the in-memory form depends on it.
    /// </summary>
    int dynamicXor = new System.Random().Next();

    string m_strValue;

    const int XOR_KEY = 1532713819;

    const string UNIQUE_DELIMITER = "384W907";

    public AntiHackInt() { }
    public AntiHackInt(string key) : base(key) { }

    /// <summary>
    /// Example: 7 is held as 7 ^ XOR_KEY and 7 ^ dynamicXor joined by UNIQUE_DELIMITER; reading
    /// unmasks both and returns 7 only if they agree, so an edit to one copy reads as 0.
    /// </summary>
    public override int p_value
    {
        get {
            if (m_strValue == null)
            {

                Debug.LogWarning("returned 0,1");
                return 0;
            }
            string[] splited = m_strValue.Split(new string[] { UNIQUE_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
            if (splited.Length != 2)
            {
                Debug.LogWarning("returned 0,31");
                return 0;
            }
            int val1 = int.Parse(splited[0]);
            int val2 = int.Parse(splited[1]);
            val1 = val1 ^ XOR_KEY;
            val2 = val2 ^ dynamicXor;
            if (val1 == val2)
            {
                return val1;
            }
            else
            {
                Debug.LogWarning("returned 0,2");
                return 0;
            }
        }
        set {
            int crypt = (value) ^ XOR_KEY;
            int crypt2 = (value) ^ dynamicXor;
            m_strValue = (crypt) + UNIQUE_DELIMITER + (crypt2);
        }
    }

    public override void SaveToPrefs()
    {
        SaveToDisc();
    }

    public override void LoadFromPrefs()
    {
        LoadFromDisc(int.Parse);
    }
}


public class AntiHackString : AntiHackBase<string>
{
    public AntiHackString() { }
    public AntiHackString(string key) : base(key) { }

    string strValue;
    public override string p_value
    {
        get
        {
            return strValue;
        }
        set
        {
            strValue = value;
        }
    }
    public override void SaveToPrefs()
    {
        SaveToDisc();
    }
    public override void LoadFromPrefs()
    {
        LoadFromDisc(ReturnString);
    }

    string ReturnString(string str)
    {
        return str;
    }
}



/// <summary>
/// Turns strings into Base64 ciphertext and back using the static key and IV; each instance builds
/// its own encryptor and decryptor.
/// </summary>
public class SimpleAES
{
    // Change these keys
    static byte[] key = new byte[32];
    static byte[] vector = new byte[16];

    private System.Security.Cryptography.ICryptoTransform encryptor;
    private System.Security.Cryptography.ICryptoTransform decryptor;
    private System.Text.UTF8Encoding encoder;

    public SimpleAES()
    {
        System.Security.Cryptography.RijndaelManaged RMCrypto =
            new System.Security.Cryptography.RijndaelManaged();

        encryptor = RMCrypto.CreateEncryptor(key, vector);
        decryptor = RMCrypto.CreateDecryptor(key, vector);
        encoder = new System.Text.UTF8Encoding();

    }

    public string Encrypt(string unencrypted)
    {
        return Convert.ToBase64String(Encrypt(encoder.GetBytes(unencrypted)));
    }

    /// <summary>
    /// Throws FormatException on input that is not Base64 and CryptographicException on bad
    /// padding; LoadFromDisc catches both.
    /// </summary>
    public string Decrypt(string encrypted)
    {
        return encoder.GetString(Decrypt(Convert.FromBase64String(encrypted)));
    }

    public byte[] Encrypt(byte[] buffer)
    {
        return Transform(buffer, encryptor);
    }

    public byte[] Decrypt(byte[] buffer)
    {
        return Transform(buffer, decryptor);
    }

    /// <summary>
    /// Disposing the CryptoStream writes the final padded block into the MemoryStream, so the array
    /// is read only after the using block.
    /// </summary>
    protected byte[] Transform(byte[] buffer, System.Security.Cryptography.ICryptoTransform transform)
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        using (System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(stream, transform, System.Security.Cryptography.CryptoStreamMode.Write))
        {
            cs.Write(buffer, 0, buffer.Length);
        }

        return stream.ToArray();
    }
}
