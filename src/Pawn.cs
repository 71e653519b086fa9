using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A pawn: waits in its yard, enters its colour's path on a six, walks it block by block and rests at
/// home at its last block. A Begin or Move takes the new place at once (CurrentBlockIndex, the block's
/// occupants and PlayerPrefs under the pawn's name), so the next legality check sees it; the walk
/// follows as a coroutine, one block per stepTime of game time, and only at its end come the landing
/// (capture, hiding, home) and the owner's ChooseNextMove.
/// </summary>
public class Pawn : MonoBehaviour
{
	/// <summary>
	/// dormant and spawnPoint are one value: the pawn waits in its yard.
	/// </summary>
	public enum pawnState { dormant, spawnPoint = dormant, alive, home }

	private const float stepTime = 0.1f;

	private pawnState myState = pawnState.dormant;
	private string myOwner = string.Empty;
	private string colorName = string.Empty;
	private List<GameObject> path = new List<GameObject>();
	private Vector3 homePosition;
	private int maxId;
	private GameObject spawnPoint;
	private float height;
	private int currentBlockIndex = -1;
	private Block currentBlock = null;
	private bool hidden = false;
	private int walkTarget = -1;	//block the running walk ends on, -1 when none runs
	private int walkCount = 0;		//walks started; a walk that is no longer the latest stops

	/// <summary>
	/// In the yard (dormant), on the path (alive) or home.
	/// </summary>
	public pawnState MyState
	{
		get
		{
			return myState;
		}
	}

	/// <summary>
	/// Name of the player owning the pawn.
	/// </summary>
	public string MyOwner
	{
		get
		{
			return myOwner;
		}
	}

	/// <summary>
	/// Index of its block on its path, -1 in the yard.
	/// </summary>
	public int CurrentBlockIndex
	{
		get
		{
			return currentBlockIndex;
		}
	}

	/// <summary>
	/// True while another pawn of its colour stands shown on its block.
	/// </summary>
	public bool Hidden
	{
		get
		{
			return hidden;
		}
	}

	/// <summary>
	/// Colour name of the pawn (Blue, Red, Yellow, Green).
	/// </summary>
	internal string ColorName
	{
		get
		{
			return colorName;
		}
	}

	/// <summary>
	/// Block i of its path, null outside the path.
	/// </summary>
	public GameObject GetBlock(int i)
	{
		if(path == null || i < 0 || i >= path.Count)
			return null;

		return path[i];
	}

	/// <summary>
	/// Sets the pawn up for its owner and puts it in its yard, or, when a saved game is resumed, where
	/// it was saved under its name (a pawn saved home counts through the owner's UpdateHomer).
	/// </summary>
	public void Activate(string owner, Color colour, List<GameObject> path, Vector3 homePosition, int maxId, GameObject spawnPoint)
	{
		Utility ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;

		myOwner = owner;
		colorName = ut.GetColorInString(colour);
		this.path = path;
		this.homePosition = homePosition;
		this.maxId = maxId;
		this.spawnPoint = spawnPoint;
		height = transform.position.y;

		if(renderer != null)
			renderer.material.color = colour;

		int saved = -1;
		if(GameManager.Inst != null && GameManager.Inst.Resume_Game && PlayerPrefs.HasKey(name))
			saved = PlayerPrefs.GetInt(name);

		if(saved >= maxId)
		{
			Land(maxId);
		}
		else if(saved >= 0 && saved < path.Count)
		{
			myState = pawnState.alive;
			SetPlace(saved);
			Land(saved);
		}
		else
		{
			SendToYard();
		}
	}

	/// <summary>
	/// Whether the pawn may move that many blocks. False unless alive and steps is positive; false with
	/// exactValueRequired when it would pass its last block; false when it would pass over another
	/// colour's blockade (unless a double six was rolled), or land on another colour's blockade or on
	/// any triple block.
	/// </summary>
	public bool CheckPathValid(int steps, bool doubleSixRolled, out bool exactValueRequired)
	{
		exactValueRequired = false;

		if(myState != pawnState.alive || steps <= 0)
			return false;

		int target = currentBlockIndex + steps;

		if(target > maxId)
		{
			exactValueRequired = true;
			return false;
		}

		if(!doubleSixRolled)
		{
			for(int i = currentBlockIndex + 1; i < target; i++)
			{
				if(IsOpponentBlockade(GetBlock(i)))
					return false;
			}
		}

		GameObject landing = GetBlock(target);

		if(landing == null || IsOpponentBlockade(landing) || landing.GetComponent<Block>().Kind == Block.kind.tripleBlock)
			return false;

		return true;
	}

	/// <summary>
	/// Brings the pawn from its yard onto block 0; the owner's ChooseNextMove follows when it gets there.
	/// </summary>
	public void Begin()
	{
		EndWalk();
		myState = pawnState.alive;
		SetPlace(0);
		StartWalk(-1, 0);
	}

	/// <summary>
	/// Walks the pawn that many blocks, facing the way the path goes. On landing, another colour's
	/// pawns there go back to their yard and its own are hidden behind it; on its last block it goes
	/// home. Then the owner's ChooseNextMove.
	/// </summary>
	public void Move(int steps)
	{
		EndWalk();
		int from = currentBlockIndex;
		int to = Mathf.Min(from + steps, maxId);
		SetPlace(to);
		StartWalk(from, to);
	}

	/// <summary>
	/// Shows the pawn again.
	/// </summary>
	public void Unhide()
	{
		hidden = false;
		SetVisible(true);
	}

	private void Hide()
	{
		hidden = true;
		SetVisible(false);
	}

	private void SetVisible(bool visible)
	{
		if(renderer != null)
			renderer.enabled = visible;

		if(collider != null)
			collider.enabled = visible;
	}

	private void StartWalk(int from, int to)
	{
		walkTarget = to;
		walkCount++;
		StartCoroutine(Walk(from, to, walkCount));
	}

	private IEnumerator Walk(int from, int to, int walk)
	{
		int i = from;

		do
		{
			yield return new WaitForSeconds(stepTime);

			if(walk != walkCount)
				yield break;

			i = Mathf.Min(i + 1, to);
			StandOn(i);
		}
		while(i < to);

		walkTarget = -1;
		Land(to);
		SendMessageUpwards("ChooseNextMove", string.Empty);
	}

	//a new Begin or Move while a walk runs: that walk ends at once, landing without ChooseNextMove
	private void EndWalk()
	{
		if(walkTarget < 0)
			return;

		int target = walkTarget;
		walkTarget = -1;
		walkCount++;
		Land(target);
	}

	private void Land(int index)
	{
		if(index >= maxId)
		{
			myState = pawnState.home;
			SetPlace(maxId);
			PlaceAt(homePosition);
			Unhide();
			SendMessageUpwards("UpdateHomer");
			return;
		}

		StandOn(index);

		if(currentBlock != null)
		{
			foreach(Pawn other in new List<Pawn>(currentBlock.Occupants))
			{
				if(other == this)
					continue;

				if(other.colorName != colorName)
					other.SendToYard();
				else
					other.Hide();
			}
		}
		Unhide();
	}

	private void SendToYard()
	{
		myState = pawnState.dormant;
		SetPlace(-1);

		if(spawnPoint != null)
			PlaceAt(spawnPoint.transform.position);

		transform.rotation = Quaternion.identity;
		Unhide();
	}

	//takes the new place: leaves the old block (showing a pawn left hidden there), joins the new one
	//while alive and short of home, and saves the index under the pawn's name
	private void SetPlace(int index)
	{
		if(currentBlock != null)
		{
			currentBlock.RemoveOccupant(this);
			ShowOneIfAllHidden(currentBlock);
		}

		currentBlockIndex = index;
		currentBlock = null;

		if(myState == pawnState.alive && index >= 0 && index < maxId && GetBlock(index) != null)
		{
			currentBlock = GetBlock(index).GetComponent<Block>();
			currentBlock.AddOccupant(this);
		}

		PlayerPrefs.SetInt(name, index);
	}

	private static void ShowOneIfAllHidden(Block block)
	{
		foreach(Pawn p in block.Occupants)
		{
			if(!p.hidden)
				return;
		}

		if(block.Occupants.Count > 0)
			block.Occupants[0].Unhide();
	}

	//two or more pawns of one other colour on the block
	private bool IsOpponentBlockade(GameObject blockObject)
	{
		if(blockObject == null)
			return false;

		Dictionary<string, int> counts = new Dictionary<string, int>();

		foreach(Pawn p in blockObject.GetComponent<Block>().Occupants)
		{
			if(p.colorName == colorName)
				continue;

			int count;
			counts.TryGetValue(p.colorName, out count);
			counts[p.colorName] = ++count;

			if(count >= 2)
				return true;
		}
		return false;
	}

	//stands on block index of its path, facing the way the path goes on
	private void StandOn(int index)
	{
		GameObject block = GetBlock(index);

		if(block == null)
			return;

		PlaceAt(block.transform.position);

		if(LevelController.LM == null)
			return;

		//a point at the pawn's height towards the marker for that way (North, South, East, West)
		Vector3 lookAt = LevelController.LM.GetLookAtDirection(index, colorName);

		if(lookAt == Vector3.zero)
			return;

		lookAt.y = transform.position.y;

		if(lookAt != transform.position)
			transform.LookAt(lookAt);
	}

	private void PlaceAt(Vector3 position)
	{
		position.y = height;
		transform.position = position;
	}
}
