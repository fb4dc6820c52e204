using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Label texts read at boot from the UILabelInfo resource, an XML of
/// &lt;root&gt;&lt;Item&gt;&lt;Name/&gt;&lt;Text/&gt;&lt;/Item&gt;&lt;/root&gt;; without the resource nothing is read.
/// </summary>
public class GetUILabelInfo
{
    public static Dictionary<string, string> info = new Dictionary<string, string>();

    public static void GetInfoFromXml()
    {
        TextAsset asset = Resources.Load<TextAsset>("UILabelInfo");
        if (asset == null) return;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(asset.text);
        foreach (XmlNode node in doc.SelectSingleNode("root").SelectNodes("Item"))
        {
            info[node.SelectSingleNode("Name").InnerText] = node.SelectSingleNode("Text").InnerText;
        }
    }
}
