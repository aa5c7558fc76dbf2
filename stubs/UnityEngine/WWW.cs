// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP POST of the form's fields.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWWForm {
		internal Dictionary<string, string> fields = new Dictionary<string, string> ();

		public void AddField (string fieldName, string value) { fields[fieldName] = value; }
	}

	public class WWW {
		static HttpClient client = new HttpClient ();
		Task<HttpResponseMessage> request;

		public WWW (string url, WWWForm form) {
			request = client.PostAsync (url, new FormUrlEncodedContent (form.fields));
		}

		public bool isDone { get { return request.IsCompleted; } }

		public string text { get { return request.IsCompletedSuccessfully ? request.Result.Content.ReadAsStringAsync ().Result : null; } }

		/// <summary>
		/// Null for a request answered with a 2xx status.
		/// </summary>
		public string error {
			get {
				if (!request.IsCompletedSuccessfully) return request.Exception != null ? request.Exception.InnerException.Message : "request cancelled";
				HttpResponseMessage response = request.Result;
				return response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
			}
		}
	}
}
