/*
 * On click, asks ancestor objects to hide the menu and show the credits.
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour
{
    void OnClick()
    {
        SendMessageUpwards("ShowMenu", false);
        SendMessageUpwards("ShowCredits", true);
    }
}
