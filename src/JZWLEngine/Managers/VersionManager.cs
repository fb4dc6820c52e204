// Own code (the maker's missing framework): the version config and the files the game keeps under
// Application.persistentDataPath.
//
// Version file (JZWLBaseEngine.VERSION_PATH) format:
//   <root version="1.0.0">
//     <notice><title/><content/><url/></notice>          (read by the login, optional)
//     <asset id="OTHER_OT" url="OTHER/OT" level="" shouldUpdate="false"/>   (one per asset)
//   </root>
// The local copy is the file under persistentDataPath, else the "version" TextAsset in Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using JZWLEngine.Managers.Helper;

namespace JZWLEngine.Managers
{
	public class VersionManager
	{
		public const string VERSION_PREPARE_COMPLETE = "VERSION_PREPARE_COMPLETE";

		private static VersionManager _instance = new VersionManager();
		public static VersionManager instance { get { return _instance; } }

		/// <summary>Asset entries by id; empty until the config is read.</summary>
		public Dictionary<string, VersionVO> versionConfig = new Dictionary<string, VersionVO>();
		/// <summary>The version the config names; null until the config is read.</summary>
		public string version;

		/// <summary>Reads the version config, then dispatches VERSION_PREPARE_COMPLETE and calls callback.</summary>
		public void Init(Action callback)
		{
			_Parse(ReadLocalConfigFile());
			EventManager.Dispatch(this, VERSION_PREPARE_COMPLETE);
			if (callback != null)
			{
				callback();
			}
		}

		/// <summary>The text of the local version file; an empty config when there is none.</summary>
		public string ReadLocalConfigFile()
		{
			string text = Read(JZWLBaseEngine.VERSION_PATH);
			if (text == null)
			{
				TextAsset asset = Resources.Load(Path.GetFileNameWithoutExtension(JZWLBaseEngine.VERSION_PATH), typeof(TextAsset)) as TextAsset;
				text = asset != null ? asset.text : "<root/>";
			}
			return text;
		}

		/// <summary>True when latest is a higher version than current ("1.2.10" is above "1.2.9").</summary>
		public bool ShouldUpdate(string current, string latest)
		{
			if (string.IsNullOrEmpty(current) || string.IsNullOrEmpty(latest))
			{
				return false;
			}
			string[] a = current.Split('.');
			string[] b = latest.Split('.');
			for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
			{
				int x = i < a.Length ? _Number(a[i]) : 0;
				int y = i < b.Length ? _Number(b[i]) : 0;
				if (x != y)
				{
					return y > x;
				}
			}
			return false;
		}

		#region files
		/// <summary>The text of a file under persistentDataPath, or null when it does not exist.</summary>
		public string Read(string name)
		{
			string path = _Path(name);
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		public void Write(string name, string text)
		{
			string path = _Path(name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
		}

		private string _Path(string name)
		{
			return Path.Combine(Application.persistentDataPath, name);
		}
		#endregion

		private void _Parse(string text)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(text);
			XmlElement root = doc.DocumentElement;
			version = root.HasAttribute("version") ? root.GetAttribute("version") : null;
			versionConfig.Clear();
			foreach (XmlElement node in root.SelectNodes("asset"))
			{
				VersionVO vo = new VersionVO();
				vo.id = node.GetAttribute("id");
				vo.url = node.GetAttribute("url");
				vo.level = node.GetAttribute("level");
				vo.shouldUpdate = node.GetAttribute("shouldUpdate") == "true";
				versionConfig[vo.id] = vo;
			}
		}

		private static int _Number(string part)
		{
			int n;
			int.TryParse(part, out n);
			return n;
		}
	}
}
