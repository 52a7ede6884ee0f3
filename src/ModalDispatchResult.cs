using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 派遣結果ダイアログ。派遣の名前・難易度・報酬を表示し、閉じると onClose を呼ぶ。
/// </summary>
public class ModalDispatchResult : ModalBase
{
	public Text dispatchName;

	public Text difficulty;

	public Text rewards;

	/// <summary>
	/// Difficulty is shown as stars and each reward on its own line, e.g. "Coin x1,000".
	/// </summary>
	public static ModalDispatchResult Open(DispatchCellInfo info, Action onClose, GameObject other)
	{
		ModalDispatchResult modal = Open<ModalDispatchResult>("ModalDispatchResult", other);
		modal.dispatchName.text = info.name;
		modal.difficulty.text = new string('★', info.difficulty);
		StringBuilder text = new StringBuilder();
		foreach (DispatchData.Reward reward in info.rewards)
		{
			if (text.Length > 0)
			{
				text.Append("\n");
			}
			text.Append(ItemData.GetNameByCategory(reward.item_type) + " x" + reward.amount.ToString("#,0"));
		}
		modal.rewards.text = text.ToString();
		modal.onClose = onClose;
		return modal;
	}

	public override void Close()
	{
		if (closeAnimationNow)
		{
			return;
		}
		closeSe = SoundManager.SE.BUTTON_OK;
		base.Close();
	}
}
