// Plain stand-in of Unity's WWW: a real HTTP GET started at construction; a coroutine may yield on it.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	/// <summary>
	/// progress stays 0 until the response is read and then gives 1, unlike Unity's WWW, which
	/// reports download progress in between.
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable {
		private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		private volatile bool done;
		private string failure;
		private byte[] body = new byte[0];
		private Texture2D image;

		public WWW(string url) {
			this.url = url;
			Task.Run(async () => {
				try {
					using (HttpResponseMessage response = await http.GetAsync(url)) {
						body = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				} catch (Exception e) {
					failure = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				done = true;
			});
		}

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public string error { get { return done ? failure : null; } }
		public byte[] bytes { get { return done ? body : new byte[0]; } }
		public string text { get { return done ? Encoding.UTF8.GetString(body) : ""; } }
		public float progress { get { return done ? 1 : 0; } }

		public Texture2D texture {
			get {
				if (image == null) {
					image = new Texture2D(2, 2);
					image.LoadImage(bytes);
				}
				return image;
			}
		}

		public override bool keepWaiting { get { return !done; } }

		public void Dispose() { }
	}
}
