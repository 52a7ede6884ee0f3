using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトルとメッセージを表示するダイアログ。OK で閉じる。
/// </summary>
public class ModalMessage : ModalBase
{
	public Text title;

	public Text message;

	private Action onOk;

	/// <summary>
	/// onOk runs when OK is tapped, onClose whenever the dialog closes.
	/// </summary>
	public static ModalMessage Open(string title, string message, Action onOk = null, Action onClose = null, GameObject other = null)
	{
		ModalMessage modal = Open<ModalMessage>("ModalMessage", other);
		modal.title.text = title;
		modal.message.text = message;
		modal.onOk = onOk;
		modal.onClose = onClose;
		return modal;
	}

	public void TouchOk()
	{
		if (closeAnimationNow)
		{
			return;
		}
		if (onOk != null)
		{
			onOk();
		}
		closeSe = SoundManager.SE.BUTTON_OK;
		Close();
	}
}
