using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One square of the board. It knows its index on each colour's path and the pawns standing on it.
/// </summary>
public class Block : MonoBehaviour
{
	/// <summary>
	/// How many pawns stand on the block: none, one, two, three or more.
	/// </summary>
	public enum kind { free, single, doubleBlock, tripleBlock }

	private Dictionary<string, int> blockIds = new Dictionary<string, int>();
	private List<Pawn> occupants = new List<Pawn>();

	/// <summary>
	/// free, single, doubleBlock, or tripleBlock for three pawns or more.
	/// </summary>
	public kind Kind
	{
		get
		{
			if(occupants.Count >= 3)
				return kind.tripleBlock;

			return (kind)occupants.Count;
		}
	}

	/// <summary>
	/// Colour name of the pawns on the block (of the first one to arrive), empty when none.
	/// </summary>
	public string OccupantColor
	{
		get
		{
			if(occupants.Count == 0)
				return string.Empty;

			return occupants[0].ColorName;
		}
	}

	/// <summary>
	/// The block's index on the path of that colour, -1 if the block is not on it.
	/// </summary>
	public int OccupantBlockId(string colour)
	{
		int id;

		if(colour != null && blockIds.TryGetValue(colour, out id))
			return id;

		return -1;
	}

	/// <summary>
	/// Pawns standing on the block, in the order they came.
	/// </summary>
	internal List<Pawn> Occupants
	{
		get
		{
			return occupants;
		}
	}

	internal void SetBlockId(string colour, int id)
	{
		blockIds[colour] = id;
	}

	internal void AddOccupant(Pawn pawn)
	{
		if(!occupants.Contains(pawn))
			occupants.Add(pawn);
	}

	internal void RemoveOccupant(Pawn pawn)
	{
		occupants.Remove(pawn);
	}
}
