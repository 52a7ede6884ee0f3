/*
 * Fills one character-list cell: it sets the button's large sprite, then shows the lock and
 * disables the button unless the unit is open, and returns that open state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaListCell : MonoBehaviour {

	public Button charaListButton;
	public GameObject lockImage;

	public bool SetData( int unit_id, int kind ){
		bool isOpen = true;
		Image _image = charaListButton.GetComponent<Image>();
		// Kind 0, unit 4 gives "chara_1005_l"; the suffix passed next is "_1_1" for units below
		// 100 and "_1_2" from 100.
		string name = "chara_" + (kind + 1) + (unit_id + 1).ToString("D3") + "_l";
		_image.sprite = SpriteManager.GetSprite ( 
			SpriteManager.Atlas.CharaList,
			name, 
			"_" + (kind + 1) + "_" + (unit_id / 100 + 1)
		); 
		if (GlobalData.Get ().UnitOpenFlag (unit_id, kind)) {
			this.lockImage.gameObject.SetActive (false);
			this.charaListButton.interactable = true;
			isOpen = true;
		} else {
			this.lockImage.gameObject.SetActive (true);
			this.charaListButton.interactable = false;
			isOpen = false;
		}


		return isOpen;
	}
}
