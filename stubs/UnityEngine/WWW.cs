// Stand-in for the engine's WWW and WWWForm: a GET or form POST over HTTP with HttpClient, done at once to the end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public string url { get; private set; }

		public WWW(string url) : this(url, null) { }

		/// <summary>
		/// The whole request runs inside the constructor, so isDone is already true when it
		/// returns. Unity's WWW downloads in the background and finishes on a later frame.
		/// </summary>
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				using HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
				using HttpResponseMessage response = client.Send(request);
				using MemoryStream body = new MemoryStream();
				response.Content.ReadAsStream().CopyTo(body);
				if (response.IsSuccessStatusCode) bytes = body.ToArray();
				else error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException || e is IOException)
			{
				error = e.Message;
			}
			isDone = true;
		}

		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

		public void Dispose() { }

		// Form-encodes, a space as +.
		public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s); }
	}
}
