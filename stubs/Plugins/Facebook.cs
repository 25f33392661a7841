// Stand-in for the Facebook sign-in plug-in. There is no Facebook here: it never has a session and a
// login never succeeds. Each answer comes through the callback, as the plug-in's would.
using System;

public class Facebook
{
	public static readonly Facebook instance = new Facebook();

	public void checkSessionValidityOnServer(Action<bool> completionHandler) { completionHandler(false); }

	public void login(Action<bool> completionHandler) { completionHandler(false); }

	public void logout() { }
}
