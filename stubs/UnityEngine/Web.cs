// Stand-in for the Unity engine: WWW. A file:// url (or a plain file path) reads the file; an
// http(s) url makes a real HTTP GET. A coroutine that yields the WWW waits until it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient _http = new HttpClient();
		readonly Task<byte[]> _task;

		public WWW(string url)
		{
			this.url = url;
			_task = Fetch(url);
		}
		static Task<byte[]> Fetch(string url)
		{
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				return _http.GetByteArrayAsync(url);
			string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
			return Task.Run(() => File.ReadAllBytes(path));
		}

		public string url { get; private set; }
		public bool isDone { get { return _task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		/// <summary>Null while loading and on success; the failure's message otherwise.</summary>
		public string error { get { return _task.IsFaulted ? _task.Exception.GetBaseException().Message : _task.IsCanceled ? "cancelled" : null; } }
		public byte[] bytes { get { return _task.IsCompletedSuccessfully ? _task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D { name = Path.GetFileNameWithoutExtension(url) };
				tex.LoadImage(bytes);
				return tex;
			}
		}
		public override bool keepWaiting { get { return !isDone; } }
		public void Dispose() { }
	}
}
