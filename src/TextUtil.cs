/*
 * File and string helpers: placeholder substitution, byte reads and writes that log failures
 * through JZLog, a byte XOR over Default-encoded text and a width count.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class TextUtil
{
    public static string Replace(string text, params string[] args)
    {
        // Each # followed by one digit n becomes args[n-1], so Replace("#2 of #1", "a", "b") gives
        // "b of a" and #12 gives args[0] followed by 2. A #0, or an n above args.Length, throws.
        return System.Text.RegularExpressions.Regex.Replace(text, "#\\d", (match) =>
        {
            int index = int.Parse(match.Groups[0].Value.Substring(1));
            return args[index - 1];
        });
    }

    public static byte[] Read(string url)
    {
        if (File.Exists(url))
        {
            byte[] bts = null;
            try
            {
                bts = File.ReadAllBytes(url);
            }
            catch (System.Exception e)
            {
                JZLog.LogError("Error: " + e.Message);
            }

            // Null comes back both when the file is missing and when the read fails.
            return bts;
        }

        return null;
    }

    public static void Write(string url, byte[] bytes)
    {
        try
        {
            File.WriteAllBytes(url, bytes);
        }
        catch (System.Exception e)
        {
            JZLog.LogError("Error: " + e.Message);
        }
    }

    public static string EncryptDecryptStr(string str, byte key = 0x00)
    {
        // Key 0 returns str unchanged; applying XOR with the same key again restores the bytes.
        if (key != 0)
        {
            byte[] bts = System.Text.Encoding.Default.GetBytes(str);
            for (int i = 0; i < bts.Length; i++)
            {
                bts[i] = (byte)(bts[i] ^ key);
            }
            str = System.Text.Encoding.Default.GetString(bts);
        }

        return str;
    }

    public static int StrLength(string str)
    {
        int num = 0;
        for (int i = 0; i < str.Length; i++)
        {
            byte[] word = System.Text.Encoding.Default.GetBytes(str.Substring(i, 1));
            // Characters that encode to more than one byte count as 2, and all others count as 1.
            if (word.Length > 1)
            {
                num = num + 2;
            }
            else
            {
                num = num + 1;
            }
        }
        return num;
    }
}
