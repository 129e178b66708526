// Stand-in for the store's billing (in-app purchases), which is not rebuilt: every purchase is
// answered unpaid, and one line says so. Only a test's own call makes it answer paid.
using UnityEngine;

public class Zenritro_IABManager
{
	public static Zenritro_IABManager mee = new Zenritro_IABManager ();
	bool answerPaid;

	public void AnswerPaidForTest ()
	{
		answerPaid = true;
	}

	// Returns whether the product was paid for.
	public bool BUY (int product)
	{
		if (!answerPaid)
			Debug.Log ("Billing stand-in: product " + product + " is not bought, the purchase is unpaid");
		return answerPaid;
	}
}
