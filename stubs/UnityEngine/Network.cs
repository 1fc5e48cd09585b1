// Stand-in for Unity's WWW: fetches http(s) and file URLs for real with HttpClient; an AssetBundle holds what the host registered for it.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<byte[]> task;
		public string url { get; private set; }

		public WWW(string url) : this(url, (byte[])null) { }

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			try
			{
				Uri uri = new Uri(url);
				task = uri.IsFile ? Task.FromResult(File.ReadAllBytes(uri.LocalPath)) : Fetch(uri, postData);
			}
			catch (Exception e)
			{
				task = Task.FromException<byte[]>(e);
			}
		}

		/// <summary>A local file is read at once; a web address is fetched while the frames run.</summary>
		static async Task<byte[]> Fetch(Uri uri, byte[] postData)
		{
			HttpResponseMessage response = postData == null ? await client.GetAsync(uri) : await client.PostAsync(uri, new ByteArrayContent(postData));
			response.EnsureSuccessStatusCode();
			return await response.Content.ReadAsByteArrayAsync();
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public bool isDone { get { return task.IsCompleted; } }

		public string error
		{
			get
			{
				if (!task.IsCompleted || !task.IsFaulted)
					return null;
				Exception e = task.Exception.GetBaseException();
				return e.Message;
			}
		}

		public byte[] bytes { get { return task.IsCompleted && !task.IsFaulted ? task.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public AssetBundle assetBundle { get { return bytes.Length > 0 ? new AssetBundle { name = Path.GetFileNameWithoutExtension(new Uri(url).LocalPath) } : null; } }

		public void Dispose() { }
	}

	/// <summary>A downloaded asset bundle, named after its file: the objects in it are what the host registered for that bundle.</summary>
	public class AssetBundle : Object
	{
		public Object Load(string name) { return Host.bundleAssets.TryGetValue(this.name + "/" + name, out Object asset) ? asset : null; }
	}
}
