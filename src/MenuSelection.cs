/*
 * Moves a menu panel between a fixed set of positions, and can fade it out. Start caches the
 * panel's scene position and three hard-coded targets. Each public Move method calls MoveTo toward
 * one of those points, a custom point or a pushed-back depth. Hide fades the panel and every
 * descendant to transparent, then deactivates it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Receives info from scripts on menu panels and moves the panels around
/// </summary>

public class MenuSelection : MonoBehaviour 
{
    /// <summary>
    /// Targets for MoveToCustomPosition; the index passed must be within this array's bounds or the
    /// access throws.
    /// </summary>
    public Vector3[] customPosition;

    Vector3 startPosition = Vector3.zero;
    Vector3 destination = Vector3.zero;
    Vector3 right = Vector3.zero;
    Vector3 left = Vector3.zero;

	void Start () 
    {
        // These values are set only in Start, so a move called before Start runs heads toward
        // Vector3.zero, the fields' initial value.
        this.startPosition = this.transform.position;
        this.destination = new Vector3(0.32f, 2.65f, -0.1f);
        this.right = new Vector3(-9f, 2.85f, -0.1f);
        this.left = new Vector3(5.5f, 2.85f, -0.1f);
	}    

    public void MoveToDestination()
    {
        // Records this object's name as the shown panel in GameManager before the move begins.
        GameManager.Inst.PanelInShow = name;
        if (this.name == "SinglePlayerPanel")
        {
            // This writes into the destination field, so the y of 2.75 and z of 0 stay in place
            // for every later call on this panel.
            this.destination.y = 2.75f;
            this.destination.z = 0;
            gameObject.MoveTo(this.destination, 2, 0, EaseType.easeInExpo);
        }
        else
        {
            gameObject.MoveTo(this.destination, 2, 0, EaseType.easeInExpo);
        }
    }

    public void MoveToStart()
    {        
        gameObject.MoveTo(this.startPosition, 2, 0, EaseType.easeInExpo);
        
    }

    public void MoveToRight()
    {
        gameObject.MoveTo(this.right, 2, 0, EaseType.easeInExpo);
    }

    public void MoveToLeft()
    {
        gameObject.MoveTo(this.left, 2, 0, EaseType.easeInExpo);
    }

    public void MoveToCustomPosition(int index)
    {
        gameObject.MoveTo(customPosition[index], 2, 0, EaseType.easeInSine);
    }

    public void MoveToBack()
    {
        Vector3 back = this.transform.position; 
        // Keeps the current x and y and changes only z, to 101.
        back.z = 101;
        gameObject.MoveTo(back, 2, 0, EaseType.easeInSine);
    }

    public void Hide()
    {        
        // Black with zero alpha, so ColorTo fades toward fully transparent.
        Color clr = new Color(0f, 0f, 0f, 0f);
        StartCoroutine(HideGameObjectAndItsChildren(clr));
    }

    IEnumerator HideGameObjectAndItsChildren(Color clr)
    {
        // hide parent
        gameObject.ColorTo(clr, 2, 0.2f);
        // hide children
        List<GameObject> allChildren = GetAllChildren(this.transform);
        if (allChildren.Count != 0)
        {
            foreach (GameObject go in allChildren)
            {
                go.ColorTo(clr, 2, 0.2f);
            }
        }

        // Waits 2 seconds, the same value passed to each ColorTo call, before deactivating; after
        // that, GameObject.Find no longer returns this panel.
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);
    }

    private List<GameObject> GetAllChildren(Transform tr)
    {
        // Depth-first, and each child is added before its own descendants, so a child B holding C
        // yields [B, C]; the root itself is not included.
        List<GameObject> _ret = new List<GameObject>();
        foreach (Transform t in tr)
        {
            _ret.Add(t.gameObject);
            _ret.AddRange(GetAllChildren(t));
        }
        return _ret; 
    }
}
