using UnityEngine;

public class GameTipsCheckBox : MonoBehaviour
{
    // remembering the check Box sets the value in GM class
    // so need to control recording the value upon time
    // initialisation
    bool savedValueChecked = false;

    void Start()
    {
        UICheckbox chkBox = gameObject.GetComponent<UICheckbox>();
        if (chkBox == null)
        {
            return;
        }

        string gTipOn = string.Empty;
        if (PlayerPrefs.HasKey("gameTipOn"))
        {
            gTipOn = PlayerPrefs.GetString("gameTipOn");
        }
        // Only the exact string "True" counts as on; a missing key leaves tips off.
        if (gTipOn == System.Boolean.TrueString)
        {
            chkBox.isChecked = true;
        }
        else
        {
            chkBox.isChecked = false;
        }
        savedValueChecked = true;
    }

    void OnActivate(bool isActive)
    {
        if (!savedValueChecked)
        {
            return;
        }
        GameManager.Inst.GameTipOn = isActive;
    }
}
