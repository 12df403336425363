/*
 * Dialog buttons: both clear isDialogState; No goes back to the previous Messenger state and Yes
 * opens the coin shop.
 */
using UnityEngine;

public class UIOpenDialog : MonoBehaviour
{
	void UIDialogNoOnClick()
	{
		MySingleTouchPointButton.isDialogState = false;
		Messenger.EnterPreState();
	}
	void UIDialogYesOnClick()
	{
		MySingleTouchPointButton.isDialogState = false;
	    Messenger.EnterState(ScenceState.BUY_COINS_STATE);
	}
}
