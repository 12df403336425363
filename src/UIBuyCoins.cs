/*
 * Button handlers: the close button calls Messenger.EnterPreState, and each of the six buy buttons
 * passes its zero-based index, 0 to 5, to AndroidManger.Purchase.
 */
using UnityEngine;

public class UIBuyCoins : MonoBehaviour {

	void UIbuyCoinCloseBtnOnClick()
	{

		Messenger.EnterPreState();

	}

	void UIbuyConin1ButtonOnClick()
	{
		AndroidManger.Purchase(0);
	}
	void UIbuyConin2ButtonOnClick()
	{

		AndroidManger.Purchase(1);
	}
	void UIbuyConin3ButtonOnClick()
	{

		AndroidManger.Purchase(2);
	}
	void UIbuyConin4ButtonOnClick()
	{

		AndroidManger.Purchase(3);
	}
	void UIbuyConin5ButtonOnClick()
	{

		AndroidManger.Purchase(4);
	}
	void UIbuyConin6ButtonOnClick()
	{

		AndroidManger.Purchase(5);
	}
}
