using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// モーダルダイアログの基底。Prefabs/Modal のプレハブをモーダル用キャンバスの下に開き、閉じるときは
/// 縮むアニメーションの後に破棄する。開いている間は other(呼び出し元のダイアログなど)を隠し、閉じたら戻す。
/// </summary>
public class ModalBase : MonoBehaviour
{
	private const string PREFAB_PATH = "Prefabs/Modal/";

	private const string CANVAS_NAME = "ModalCanvas";

	/// <summary>
	/// Seconds the dialog takes to shrink away.
	/// </summary>
	private const float CLOSE_ANIMATION_TIME = 0.2f;

	/// <summary>
	/// Seconds from the start of the close until the dialog is destroyed. Longer than the
	/// animation so that calls delayed on close, such as ModalBattleResult's GameRestart after
	/// 0.5 seconds, still run.
	/// </summary>
	private const float CLOSE_DESTROY_TIME = 0.6f;

	private static List<ModalBase> sOpenList = new List<ModalBase>();

	/// <summary>
	/// Played by Close. Dialogs closed by a positive answer set BUTTON_OK.
	/// </summary>
	public SoundManager.SE closeSe = SoundManager.SE.BUTTON_CANCEL;

	/// <summary>
	/// Object hidden while this dialog is open and shown again when it closes. Set by Open, not
	/// by the prefab.
	/// </summary>
	[NonSerialized]
	public GameObject other;

	public bool closeAnimationNow;

	/// <summary>
	/// Run by Close, after closeSe and the start of the close animation.
	/// </summary>
	protected Action onClose;

	private float closeTimer;

	/// <summary>
	/// Opens the dialog unless one of type T is already open (and not closing); returns null then.
	/// </summary>
	public static T OpenOnce<T>(string prefabName, GameObject other = null) where T : ModalBase
	{
		sOpenList.RemoveAll(modal => modal == null);
		if (sOpenList.Exists(modal => modal is T && !modal.closeAnimationNow))
		{
			return null;
		}
		return Open<T>(prefabName, other);
	}

	/// <summary>
	/// Opens a new dialog from the prefab of that name, even if one is already open.
	/// </summary>
	protected static T Open<T>(string prefabName, GameObject other = null) where T : ModalBase
	{
		GameObject canvas = GameObject.Find(CANVAS_NAME);
		if (canvas == null)
		{
			canvas = new GameObject(CANVAS_NAME);
		}
		GameObject go = Instantiate(Resources.Load<GameObject>(PREFAB_PATH + prefabName));
		go.transform.SetParent(canvas.transform);
		T modal = go.GetComponent<T>();
		modal.other = other;
		if (other != null)
		{
			other.SetActive(false);
		}
		sOpenList.Add(modal);
		return modal;
	}

	/// <summary>
	/// Runs the close animation once it has started; subclasses overriding Update call this.
	/// </summary>
	public virtual void Update()
	{
		if (!closeAnimationNow)
		{
			return;
		}
		closeTimer += Time.deltaTime;
		transform.localScale = Vector3.one * (1f - Mathf.Min(closeTimer / CLOSE_ANIMATION_TIME, 1f));
		if (closeTimer >= CLOSE_DESTROY_TIME)
		{
			closeAnimationNow = false;
			if (other != null)
			{
				other.SetActive(true);
			}
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Plays closeSe, closes with the animation and runs onClose. Ignored while already closing.
	/// </summary>
	public virtual void Close()
	{
		if (closeAnimationNow)
		{
			return;
		}
		SingletonMonoBehaviour<SoundManager>.Instance.playSe(closeSe);
		CloseAnimation();
		if (onClose != null)
		{
			onClose();
		}
	}

	/// <summary>
	/// Closes without a sound: the dialog shrinks away and is then destroyed.
	/// </summary>
	public void CloseAnimation()
	{
		closeAnimationNow = true;
		closeTimer = 0f;
	}

	/// <summary>
	/// Called after the dialog closes by those that lead on elsewhere; the base has nothing to do.
	/// </summary>
	public virtual void GameRestart()
	{
	}

	/// <summary>
	/// Makes the dark back panel (the dialog root's image) transparent, so the screen behind
	/// stays fully visible.
	/// </summary>
	protected void BackPanelClear()
	{
		GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
	}
}
