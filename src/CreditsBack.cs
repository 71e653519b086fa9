/*
 * On click, asks ancestor objects to show the menu and hide the credits.
 */
using UnityEngine;

public class CreditsBack : MonoBehaviour
{
    void OnClick()
    {
        SendMessageUpwards("ShowMenu", true);
        SendMessageUpwards("ShowCredits", false);
    }
}
