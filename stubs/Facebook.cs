// Stand-in for the Facebook SDK: the sign-in service is not rebuilt. Login always succeeds, and a
// feed post prints what it would post and answers with no error.
using System;
using System.Collections.Generic;

namespace Facebook {
	public delegate void InitDelegate ();
	public delegate void HideUnityDelegate (bool isGameShown);
	public delegate void FacebookDelegate (FBResult result);

	public class FBResult {
		public string Error { get; set; }
	}

	public static class FB {
		public static bool IsLoggedIn { get; private set; }

		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse) {
			Console.WriteLine ("FB.Init");
			onInitComplete ();
		}

		public static void Login (string scope, FacebookDelegate callback) {
			Console.WriteLine ("FB.Login " + scope);
			IsLoggedIn = true;
			callback (new FBResult ());
		}

		public static void Feed (string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
			string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback) {
			Console.WriteLine ("FB.Feed link " + link + ", name " + linkName + ", message \"" + linkDescription + "\", picture " + picture);
			callback (new FBResult ());
		}
	}
}
