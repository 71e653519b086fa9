/*
 * Pause and resume toggle. The first click shows the Play sprite, pauses all audio and freezes
 * game time. The next click restores the Pause sprite, sets gravity and the time scale, unpauses
 * audio and asks the parent's ShowInGameMenu to redisplay the menu.
 */
using UnityEngine;

public class InGamePausAndPlayButton : MonoBehaviour
{
    /// <summary>
    /// False means the game is running. Start resets it, so the first click always pauses.
    /// </summary>
    bool selected;
    UISprite bgSprite;  
    ShowInGameMenu showMenu;

    void Start()
    {
        selected = false;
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
        selected = !selected;
        if (selected)
        {
            bgSprite.spriteName = "Play";
            AudioListener.pause = true;
            Time.timeScale = 0.0f;
        }
        else
        {
            bgSprite.spriteName = "Pause";
            Physics.gravity = new Vector3(0f, -0.981f, 0f);
            // Resuming always sets a time scale of 2, not the value held before pausing, and
            // forces gravity to (0, -0.981, 0).
            Time.timeScale = 2f;
            AudioListener.pause = false;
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

}
