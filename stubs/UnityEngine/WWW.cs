// Stand-in of the Unity engine (namespace UnityEngine) for running the game outside Unity.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// A real HTTP GET on a background task; the shared HttpClient honours http_proxy. Yield it from
	// a coroutine to wait until isDone.
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient msClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		volatile bool mIsDone;
		string mText = "";
		string mError;
		byte[] mBytes = new byte[0];

		public WWW(string url)
		{
			Task.Run(() => Download(url));
		}

		async Task Download(string url)
		{
			try
			{
				using (HttpResponseMessage response = await msClient.GetAsync(url))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						mError = "HTTP " + (int)response.StatusCode;
					else
					{
						// A UTF-8 byte order mark is not part of the text.
						int skip = body.Length >= 3 && body[0] == 0xEF && body[1] == 0xBB && body[2] == 0xBF ? 3 : 0;
						mText = Encoding.UTF8.GetString(body, skip, body.Length - skip);
						mBytes = body;
					}
				}
			}
			catch (Exception e)
			{
				mError = e.Message;
			}
			mIsDone = true;
		}

		public bool isDone => mIsDone;
		// The body as UTF-8; "" until done and on failure.
		public string text => mIsDone ? mText : "";
		// null on success, else the failure message or "HTTP <code>".
		public string error => mIsDone ? mError : null;
		public byte[] bytes => mIsDone ? mBytes : new byte[0];

		public void Dispose()
		{
		}
	}
}
