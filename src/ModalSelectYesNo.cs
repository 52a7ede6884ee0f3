using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// はい/いいえの確認ダイアログ。
/// </summary>
public class ModalSelectYesNo : ModalBase
{
	public Text title;

	public Text message;

	/// <summary>
	/// Run by the yes button; callers may add to it, e.g. to close the dialog themselves.
	/// </summary>
	public Action yesAct;

	public Action noAct;

	private bool autoClose;

	/// <summary>
	/// With autoClose the yes button also closes the dialog; without it the dialog stays open
	/// after yes unless yesAct closes it. The no button always closes it.
	/// </summary>
	public static ModalSelectYesNo Open(string title, string message, Action onYes, Action onNo = null, bool autoClose = true, GameObject other = null)
	{
		ModalSelectYesNo modal = Open<ModalSelectYesNo>("ModalSelectYesNo", other);
		modal.title.text = title;
		modal.message.text = message;
		modal.yesAct = onYes;
		modal.noAct = onNo;
		modal.autoClose = autoClose;
		return modal;
	}

	public void TouchYes()
	{
		// Taps during the close animation are ignored so an answer is given only once.
		if (closeAnimationNow)
		{
			return;
		}
		if (yesAct != null)
		{
			yesAct();
		}
		if (autoClose)
		{
			closeSe = SoundManager.SE.BUTTON_OK;
			Close();
		}
	}

	public void TouchNo()
	{
		if (closeAnimationNow)
		{
			return;
		}
		if (noAct != null)
		{
			noAct();
		}
		Close();
	}
}
