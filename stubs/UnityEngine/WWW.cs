// Stand-in for the game engine: WWW, an HTTP request (over HttpClient) that a coroutine can wait for.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Starts at construction: a POST of the form (a GET without one). isDone when the answer has arrived; then text
	/// is its body and error is null, or the status ("404 Not Found") / failure message. The first check waits for the
	/// answer (up to 10 s), so a request is answered by the next frame however fast frames run.
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient client = new HttpClient();

		private readonly Task task;
		private string m_text = "";
		private string m_error;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Task.Run(() => Send(url, form));
		}

		public string url { get; }

		public bool isDone {
			get { task.Wait(TimeSpan.FromSeconds(10)); return task.IsCompleted; }
		}

		public string text {
			get { return isDone ? m_text : ""; }
		}

		public string error {
			get { return isDone ? m_error : null; }
		}

		public override bool keepWaiting {
			get { return !isDone; }
		}

		private async Task Send(string url, WWWForm form)
		{
			try {
				using (HttpResponseMessage response = form == null
						? await client.GetAsync(url).ConfigureAwait(false)
						: await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false)) {
					m_text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode) m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				m_error = e.Message;
			}
		}

		public void Dispose()
		{
		}
	}
}
