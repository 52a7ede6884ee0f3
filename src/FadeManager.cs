using UnityEngine;

/// <summary>
/// 画面遷移のフェード。zoomImage が表示されている間はフェード中。
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	private const string ZOOM_IMAGE_PATH = "FadeCanvas/ImageZoom";

	public GameObject zoomImage;

	/// <summary>
	/// Takes the zoom image from the scene's fade canvas. Without one, an inactive zoom image of
	/// its own is made under this object, so no fade is in progress.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		if (zoomImage == null)
		{
			zoomImage = GameObject.Find(ZOOM_IMAGE_PATH);
		}
		if (zoomImage == null)
		{
			zoomImage = new GameObject("ImageZoom");
			zoomImage.transform.SetParent(transform);
			zoomImage.SetActive(false);
		}
	}
}
