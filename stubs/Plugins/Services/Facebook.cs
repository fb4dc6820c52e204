// Stand-in for the Facebook SDK: no one is signed in; a login answers that it was cancelled.
namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);

	public class FBResult
	{
		public FBResult(string text, string error)
		{
			Text = text;
			Error = error;
		}

		public string Text { get; private set; }
		public string Error { get; private set; }
	}

	public static class FB
	{
		/// <summary>
		/// Answers at once that the login was cancelled.
		/// </summary>
		public static void Login(string scope, FacebookDelegate callback)
		{
			if (callback != null) callback(new FBResult("{\"is_logged_in\":false,\"cancelled\":true}", null));
		}

		/// <summary>
		/// Reports the app opened; nothing is sent.
		/// </summary>
		public static void ActivateApp()
		{
		}
	}
}
