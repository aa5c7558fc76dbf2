// Stand-in for the leaderboard's PHP server: send_score.php on HttpListener at 127.0.0.1, on the
// port its caller gives. Entries are kept in memory.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class ScoreServer {
	public List<(string pseudo, int score, string mode)> entries = new List<(string, int, string)> ();
	HttpListener listener = new HttpListener ();

	public ScoreServer (int port) {
		listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
		listener.Start ();
		Task.Run (async () => {
			while (listener.IsListening) Answer (await listener.GetContextAsync ());
		});
	}

	public static int FreePort () {
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		return port;
	}

	/// <summary>
	/// send_score.php takes pseudo, score and mode, and answers the new entry's number as its id.
	/// </summary>
	void Answer (HttpListenerContext context) {
		NameValueCollection form = HttpUtility.ParseQueryString (new StreamReader (context.Request.InputStream).ReadToEnd ());
		string reply;
		int score;

		context.Response.StatusCode = 400;
		if (!context.Request.Url.AbsolutePath.EndsWith ("send_score.php")) {
			context.Response.StatusCode = 404;
			reply = "no such page";
		} else if (string.IsNullOrEmpty (form["pseudo"])) {
			reply = "empty pseudo";
		} else if (!int.TryParse (form["score"], out score)) {
			reply = "score is no integer";
		} else {
			lock (entries) {
				entries.Add ((form["pseudo"], score, form["mode"]));
				reply = "{\"id\":\"" + entries.Count + "\"}";
			}
			context.Response.StatusCode = 200;
		}
		byte[] body = Encoding.UTF8.GetBytes (reply);
		context.Response.OutputStream.Write (body, 0, body.Length);
		context.Response.Close ();
	}
}
