/*
 * Shows the pocket-money level and the rare oden still needed for the next level in two UI texts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// お小遣いレベルの表示.
/// </summary>
public class PocketMoney : MonoBehaviour
{
	/// <summary>レベル</summary>
	public Text mLvText;
	/// <summary>次のレベルまでに必要なレアおでん</summary>
	public Text mNeedLvUpText;

	public void SetText(int lv)
	{
		mLvText.text = lv.ToString();
	}

	public void SetTextNeedLvUp(int need)
	{
		// The "#,0" format adds group separators, so 12345 shows as 12,345 in a culture that uses
		// commas.
		mNeedLvUpText.text = need.ToString("#,0");
	}
}
