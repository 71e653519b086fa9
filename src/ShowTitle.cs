using UnityEngine;
using System.Collections;



/// <summary>
/// Method to handle displaying the game title over several iterations via tween.
/// 
/// </summary>
public class ShowTitle : MonoBehaviour
{
	/// <summary>
	/// Needs at least two entries: index 0 is the first stop, index 1 the final position.
	/// </summary>
	public Vector3[] movePositions;

	public IEnumerator LoadTitle()
	{
		yield return new WaitForSeconds(.5f); // wait for fadein/loading
		StartCoroutine(DisplayTitle());
	}

	IEnumerator DisplayTitle()
	{
		yield return new WaitForSeconds(1f);
		TweenPosition.Begin(this.gameObject, 1f, movePositions[0]);

		yield return new WaitForSeconds(1.5f);
		// Starts 1.5s after the first tween, leaving 0.5s of rest after its 1s slide; runs faster
		// at 0.5s.
		TweenPosition.Begin(this.gameObject, .5f, movePositions[1]);
	}
}
