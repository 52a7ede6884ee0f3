using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チュートリアル画像をページ送りで表示するダイアログ。最後のページの後に閉じ、onEnd を呼ぶ。
/// </summary>
public class ModalCommonTutorial : ModalBase
{
	public Image page;

	private List<Sprite> pages;

	private int index;

	private Action<int> onPage;

	/// <summary>
	/// onPage is called with the page index each time a page is shown, from 0.
	/// </summary>
	public static ModalCommonTutorial OpenWithCallback(List<Sprite> pages, Action<int> onPage, Action onEnd)
	{
		ModalCommonTutorial modal = Open<ModalCommonTutorial>("ModalCommonTutorial");
		modal.pages = pages;
		modal.onPage = onPage;
		modal.onClose = onEnd;
		modal.ShowPage(0);
		return modal;
	}

	/// <summary>
	/// Shows the next page, or closes the dialog after the last one.
	/// </summary>
	public void TouchNext()
	{
		if (index + 1 < pages.Count)
		{
			ShowPage(index + 1);
		}
		else
		{
			closeSe = SoundManager.SE.BUTTON_OK;
			Close();
		}
	}

	private void ShowPage(int i)
	{
		index = i;
		page.sprite = pages[i];
		if (onPage != null)
		{
			onPage(i);
		}
	}
}
