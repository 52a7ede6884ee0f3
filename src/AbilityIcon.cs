/*
 * Sets the sprite of one UI image, either from a given sprite or by loading a numbered ability
 * icon through SpriteManager, and destroys its own game object once no camera renders it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilityIcon : MonoBehaviour {

    [SerializeField]
    private UnityEngine.UI.Image icon_Image;

    public void AttackTypeSpriteCreate(Sprite attack_sprite_type)
    {
        icon_Image.sprite = attack_sprite_type;
    }

    public void MoveTypeSpriteCreate(Sprite move_sprite_type)
    {
        icon_Image.sprite = move_sprite_type;
    }

    public void AbilitySpriteCreate(int sprite_type)
    {
        icon_Image.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.None, "ability_icon_" + sprite_type, "team/ability_icon");
    }

    private void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }

}
