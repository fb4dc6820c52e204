/*
 * Reads an array of T from a binary-formatted file named path + name + ".dat", and logs and
 * returns null when that file is missing. Path is concatenated as given, so "data/" with "items"
 * opens "data/items.dat".
 */
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;


public class SerializeHelper
{
    //通过文件读取
    public static T[] DeserializeFile<T>(string name, string path)
    {
        FileStream fileStream = null;
        if (File.Exists(path + name + ".dat"))
            fileStream = new FileStream(path + name + ".dat", FileMode.Open);
        if (fileStream != null)
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The as-cast yields null when the file holds something other than a T[].
            var var = bf.Deserialize(fileStream) as T[];
            fileStream.Close();

            return var;
        }
        if (fileStream != null) fileStream.Close();

        JZLog.Log(name + "读取不到本地资源");
        return null;
    }
}
