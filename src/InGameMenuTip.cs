/*
 * Toggle button for in-game tips. On start, its Background child sprite shows "Tips" or "TipsOff"
 * to match GameManager.GameTipOn. Each click flips that flag, swaps the sprite and asks the
 * parent's ShowInGameMenu component to redisplay the in-game menu.
 */
using UnityEngine;

public class InGameMenuTip : MonoBehaviour
{
    UISprite bgSprite;
    ShowInGameMenu showMenu;

    void Start()
    {
        Transform bg = transform.FindChild("Background");
        if (bg == null)
        {
            Debug.Log("No Background found for " + name);
        }
        else
        {
            bgSprite = bg.GetComponent<UISprite>();
            if (bgSprite == null)
            {
                Debug.Log("Component UISprite not found for " + name + " Background");
            }
            else
            {
                if (GameManager.Inst.GameTipOn)
                {
                    bgSprite.spriteName = "Tips";
                }
                else
                {
                    bgSprite.spriteName = "TipsOff";
                }
            }
        }

        Transform parent = transform.parent;
        if (parent == null)
        {
            Debug.Log("Parent not found for " + name);
        }
        else
        {
            showMenu = parent.GetComponent<ShowInGameMenu>();
            if (showMenu == null)
            {
                Debug.Log("Component ShowInGameMenu not found for " + parent.name);
            }
        }
    }

    void OnClick()
    {
        // The flag is flipped first, so the sprite chosen below reflects the new value.
        GameManager.Inst.GameTipOn = !GameManager.Inst.GameTipOn;
        if (GameManager.Inst.GameTipOn)
        {
            bgSprite.spriteName = "Tips";
        }
        else
        {
            bgSprite.spriteName = "TipsOff";
        }

        // This Unity object test is false when Start found no component or the component has since
        // been destroyed.
        if (showMenu)
        {
            showMenu.DisplayInGameMenu();
        }
        else
        {
            Debug.Log("Component ShowInGameMenu not found for " + name);
        }
    }
}
