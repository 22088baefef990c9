// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through System.Net.Http. The
// environment variable WWW_REDIRECT (for example http://127.0.0.1:8085) sends every URL to that
// address on this machine, with the original host as the first path segment, so the fixed hosts
// the game names reach the loopback server stand-in. A device that is offline gets no answer.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW : IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly Task<HttpResponseMessage> request;
		private byte[] body;
		private string failure;
		private bool finished;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			string target = Redirect(url);
			if (Application.internetReachability == NetworkReachability.NotReachable) request = Task.FromException<HttpResponseMessage>(new HttpRequestException("no connection"));
			else request = form == null ? client.GetAsync(target) : client.PostAsync(target, new FormUrlEncodedContent(form.fields));
		}

		internal static string Redirect(string url)
		{
			string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
			Uri uri;
			if (string.IsNullOrEmpty(redirect) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) return url;
			return redirect.TrimEnd('/') + "/" + uri.Host + uri.PathAndQuery;
		}

		/// <summary>Done once the answer or the failure has arrived.</summary>
		public bool isDone
		{
			get
			{
				if (!finished && request.IsCompleted) Finish();
				return finished;
			}
		}

		/// <summary>A frame that waits on a request lasts until the answer is in.</summary>
		internal bool WaitDone()
		{
			try
			{
				request.Wait(TimeSpan.FromSeconds(10));
			}
			catch (AggregateException)
			{
			}
			return isDone;
		}

		private void Finish()
		{
			finished = true;
			if (request.IsFaulted || request.IsCanceled)
			{
				failure = request.Exception != null ? request.Exception.GetBaseException().Message : "request cancelled";
				return;
			}
			HttpResponseMessage response = request.Result;
			body = response.Content.ReadAsByteArrayAsync().Result;
			if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
		}

		public string error { get { return isDone ? failure : null; } }

		public string text { get { return isDone && body != null ? System.Text.Encoding.UTF8.GetString(body) : string.Empty; } }

		/// <summary>The size from a PNG header; anything else gives the engine's 8x8 placeholder.</summary>
		public Texture2D texture
		{
			get
			{
				if (isDone && body != null && body.Length >= 24 && body[1] == 'P' && body[2] == 'N' && body[3] == 'G')
				{
					return new Texture2D(BigEndian(body, 16), BigEndian(body, 20));
				}
				return new Texture2D(8, 8);
			}
		}

		private static int BigEndian(byte[] b, int at)
		{
			return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
		}

		public void Dispose()
		{
		}
	}
}
