/*
 * Stores ints in PlayerPrefs under scrambled names. The key is XOR-masked and hex-encoded into a
 * field name. The value is packed with a check word, masked with a key-dependent byte stream and
 * saved as Base64. Every field name written is appended to a comma list under FIELDS, so
 * RemoveAllFields deletes only those entries. Reading gives the default when the field is missing,
 * isn't Base64, has the wrong length or fails the check.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// 値を暗号化して PlayerPrefs に保存する（名前も値も平文では残さない）
/// </summary>
public static class ZDatabase
{
    const string KEY = "ZDatabase";             // 暗号キー
    const string FIELDS = "ZDatabase.fields";   // 書き込んだフィールドの一覧

    // 名前から決まる数（プロセスごとに変わらない）
    static int Hash(string s)
    {
        int h = 17;
        foreach (char c in s)
            h = h * 31 + c;
        return h;
    }

    // 鍵と名前で作った乱数列を XOR する（二回かけると元に戻る）
    static byte[] Cipher(byte[] data, string sSalt)
    {
        byte[] result = new byte[data.Length];
        uint u = (uint)(Hash(KEY) ^ Hash(sSalt));
        for (int n = 0; n < data.Length; n++)
        {
            // Linear congruential stream seeded from both hashes. Each byte is XORed with the top
            // 8 bits of the next state, so the same salt always gives the same mask, and applying
            // Cipher twice restores the input.
            u = u * 1664525u + 1013904223u;
            result[n] = (byte)(data[n] ^ (u >> 24));
        }
        return result;
    }

    // PlayerPrefs 上の名前
    static string Field(string sKey)
    {
        // Each key byte becomes two hex digits, so a 3-byte key yields "Z" plus 6 hex characters.
        return "Z" + BitConverter.ToString(Cipher(Encoding.UTF8.GetBytes(sKey), FIELDS)).Replace("-", "");
    }

    public static void WriteEnc(string sKey, int nValue)
    {
        byte[] data = new byte[8];
        BitConverter.GetBytes(nValue).CopyTo(data, 0);
        // The check word is the bitwise NOT of the value XORed with the key hash; a stored pair
        // that doesn't match it reads back as the default.
        BitConverter.GetBytes(~nValue ^ Hash(sKey)).CopyTo(data, 4);   // チェックサム
        string sField = Field(sKey);
        PlayerPrefs.SetString(sField, Convert.ToBase64String(Cipher(data, sKey)));

        string sFields = PlayerPrefs.GetString(FIELDS, string.Empty);
        // Padding with commas on both sides matches whole names only, so a field is listed once
        // however often it is written.
        if (!(sFields + ",").Contains("," + sField + ","))
            PlayerPrefs.SetString(FIELDS, sFields + "," + sField);
    }

    /// <summary>
    /// 保存されていないか、書き換えられていれば nDefault
    /// </summary>
    public static int ReadEncInt(string sKey, int nDefault)
    {
        byte[] data;
        try
        {
            data = Cipher(Convert.FromBase64String(PlayerPrefs.GetString(Field(sKey), string.Empty)), sKey);
        }
        catch (FormatException)
        {
            return nDefault;
        }
        if (data.Length != 8)
            return nDefault;
        int nValue = BitConverter.ToInt32(data, 0);
        if (BitConverter.ToInt32(data, 4) != (~nValue ^ Hash(sKey)))
            return nDefault;
        return nValue;
    }

    /// <summary>
    /// ZDatabase で書いたフィールドだけを消す
    /// </summary>
    public static void RemoveAllFields()
    {
        foreach (string sField in PlayerPrefs.GetString(FIELDS, string.Empty).Split(','))
            if (sField != string.Empty)
                PlayerPrefs.DeleteKey(sField);
        PlayerPrefs.DeleteKey(FIELDS);
    }
}
