// Stand-in for the app store (billing) behind the game's IAP class. Nothing is ever paid here: a
// purchase is answered as not paid, unless a test's own call has set AnswerPaid.
using System;

public static class Store
{
	/// <summary>Only a test sets this, to see the game's handling of a paid answer.</summary>
	public static bool AnswerPaid;

	/// <summary>Asks to buy a product; the answer comes through the callback: true when paid.</summary>
	public static void Purchase(string productId, Action<string, bool> answer) { answer(productId, AnswerPaid); }
}
