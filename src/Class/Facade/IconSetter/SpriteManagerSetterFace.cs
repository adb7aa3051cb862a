/*
 * Assigns spriteManager as the manager of every SpriteRoot under this object whose managed flag is
 * set. When spriteManager is unassigned, it only logs and stops.
 */
using UnityEngine;

public class SpriteManagerSetterFace : MonoBehaviour {

    public SpriteManager spriteManager;

    public void set_SpriteManager()
    {
        if (spriteManager == null)
        {
            Debug.Log("spriteManager == null");
            return;
        }
        SpriteRoot[] sprites = GetComponentsInChildren<SpriteRoot>();
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].managed)
            sprites[i].manager = spriteManager;
        }
    }
}
