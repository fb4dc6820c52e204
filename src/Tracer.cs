/*
 * Logs text prefixed with today's date through JZLog, then appends the text without the date to
 * path; the default-key EncryptDecryptStr call leaves the text unchanged.
 */
using UnityEngine;
using System.IO;
public class Tracer
{
    public static void Trace(string path, string text)
    {
        try
        {
            string s = System.DateTime.Today.ToString() + " : " + text;
            JZLog.Log(s);
            using (StreamWriter w = File.AppendText(path))
            {
                text = TextUtil.EncryptDecryptStr(text);
                w.WriteLine(text);
                w.Flush();
            }
        }
        catch
        {
            JZLog.LogError("Log File Writer Error !!!");
        }
    }
}
