// Stand-in for UnityEngine's WWW, WWWForm and UnityWebRequest, doing real HTTP on a background task (the engine is not available here).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}

	public class WWW : CustomYieldInstruction
	{
		byte[] bytes = new byte[0];
		volatile bool done;
		string fail;

		public WWW(string url)
		{
			Http.Start(() => new HttpRequestMessage(HttpMethod.Get, url), (body, networkError, httpError) =>
			{
				bytes = body ?? bytes;
				fail = networkError ?? httpError;
				done = true;
			});
		}

		public bool isDone => done;
		public override bool keepWaiting => !done;
		public string error => done ? fail : null;
		public string text => done ? Encoding.UTF8.GetString(bytes) : "";

		// Only the image size is read (PNG or JPEG header); undecodable data gives Unity's 8x8 placeholder size.
		public void LoadImageIntoTexture(Texture2D texture)
		{
			byte[] b = bytes;
			int w = 8, h = 8;
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				w = Big(b, 16, 4);
				h = Big(b, 20, 4);
			}
			else if (b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8)
				for (int i = 2; i + 9 < b.Length && b[i] == 0xFF; i += 2 + Big(b, i + 2, 2))
					if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3)
					{
						h = Big(b, i + 5, 2);
						w = Big(b, i + 7, 2);
						break;
					}
			texture.width = w; texture.height = h;
		}

		static int Big(byte[] b, int at, int n)
		{
			int v = 0;
			for (int i = 0; i < n; i++) v = v << 8 | b[at + i];
			return v;
		}
	}

	static class Http
	{
		static readonly HttpClient client = new HttpClient();
		static int pending;

		// The frame loop waits here (up to 10 s) so that a request sent in one frame has its answer by the next, as fast as game time runs.
		internal static void WaitPending()
		{
			System.Threading.SpinWait.SpinUntil(() => pending == 0, 10000);
		}

		// Builds and sends the request on a background task; reports the body, a failure to get any response, and an HTTP error status as "404 Not Found".
		internal static void Start(Func<HttpRequestMessage> request, Action<byte[], string, string> finished)
		{
			System.Threading.Interlocked.Increment(ref pending);
			Task.Run(async () =>
			{
				try
				{
					HttpRequestMessage message = request();
					message.RequestUri = Route(message.RequestUri);
					using (var response = await client.SendAsync(message))
						finished(await response.Content.ReadAsByteArrayAsync(), null, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
				}
				catch (Exception e)
				{
					finished(null, e.InnerException?.Message ?? e.Message, null);
				}
				finally
				{
					System.Threading.Interlocked.Decrement(ref pending);
				}
			});
		}

		// The setting EPOCH_SERVER (e.g. http://127.0.0.1:8090) takes the place of the scheme, host and port of every URL not on this machine.
		static Uri Route(Uri url)
		{
			string server = Environment.GetEnvironmentVariable("EPOCH_SERVER");
			if (string.IsNullOrEmpty(server) || !url.IsAbsoluteUri || url.IsLoopback || url.Scheme != "http" && url.Scheme != "https")
				return url;
			return new Uri(server.TrimEnd('/') + url.PathAndQuery);
		}
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] data = new byte[0];

		public string text => Encoding.UTF8.GetString(data);
	}

	public class UnityWebRequest : IDisposable
	{
		readonly Func<HttpRequestMessage> request;
		public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
		public string error { get; private set; }
		public bool isError => error != null;

		UnityWebRequest(Func<HttpRequestMessage> request)
		{
			this.request = request;
		}

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			return new UnityWebRequest(() => new HttpRequestMessage(HttpMethod.Post, uri) { Content = new FormUrlEncodedContent(formData.fields) });
		}

		// Like Unity's, isError only reports a failure to get any response; HTTP error statuses still fill downloadHandler.
		public AsyncOperation Send()
		{
			var op = new AsyncOperation();
			Http.Start(request, (body, networkError, httpError) =>
			{
				if (downloadHandler != null && body != null) downloadHandler.data = body;
				error = networkError;
				Thread.MemoryBarrier();
				op.progress = 1f;
				op.isDone = true;
			});
			return op;
		}

		public void Dispose() => downloadHandler = null;
	}
}
