/*
 * Lets the player drag the rare-oden icon: it follows the pointer, RoomSceneManager's gaze is
 * started, updated and ended with the pointer position, and the icon returns home when the drag
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// ドラッグしてユニットにあげるレアおでん.
/// </summary>
public class GiftRareOden : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	/// <summary>あげるのに必要なレアおでん数</summary>
	public Text mNeedText;

	/// <summary>ドラッグ前の位置</summary>
	private Vector2 mHomePos;
	/// <summary>
	/// This is the pointer position when the drag began; the icon moves by the pointer's travel
	/// since then.
	/// </summary>
	private Vector2 mDragStartPos;

	public void OnBeginDrag(PointerEventData eventData)
	{
		mHomePos = (transform as RectTransform).anchoredPosition;
		mDragStartPos = eventData.position;

		RoomSceneManager.instance.StartGaze(eventData.position);
	}

	public void OnDrag(PointerEventData eventData)
	{
		(transform as RectTransform).anchoredPosition = mHomePos + (eventData.position - mDragStartPos);

		RoomSceneManager.instance.UpdateGaze(eventData.position);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		(transform as RectTransform).anchoredPosition = mHomePos;

		RoomSceneManager.instance.EndGaze();
	}

	/// <summary>
	/// 必要なレアおでん数を表示.
	/// </summary>
	public void StartNeedRareOden(int need)
	{
		// Digits are grouped by the current culture, so 1234 shows as "1,234".
		mNeedText.text = need.ToString("#,0");
		mNeedText.gameObject.SetActive(true);
	}

	public void EndNeedRareOden()
	{
		mNeedText.gameObject.SetActive(false);
	}

	public void SetRaycastTarget(bool bEnable)
	{
		GetComponent<Image>().raycastTarget = bEnable;
	}
}
