using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the board in Awake as its children and hands out each colour's path, yard spawn points
/// and home points. The board is a 15 x 15 grid, row 0 north and column 0 west; the square at row r,
/// column c lies at x = (c - 7) * cell, z = (7 - r) * cell. The 52 squares round the board are walked
/// from Blue's start (row 6, column 0); Yellow, Green and Red start 13, 26 and 39 squares further,
/// go once round and then up their own columns to the centre, which is block 57 of every path.
/// </summary>
public class BlockSystem : MonoBehaviour
{
	private static BlockSystem bs = null;

	private const float cell = 1.5f;
	private const float blockHeight = 1.0f;
	private const float spawnHeight = 1.25452f;

	private static readonly string[] colours = { "Blue", "Yellow", "Green", "Red" };

	//the squares round the board from Blue's start: first row, first column, row step, column step, count
	private static readonly int[,] loopLines = {
		{ 6, 0, 0, 1, 6 }, { 5, 6, -1, 0, 6 }, { 0, 7, 0, 0, 1 },
		{ 0, 8, 1, 0, 6 }, { 6, 9, 0, 1, 6 }, { 7, 14, 0, 0, 1 },
		{ 8, 14, 0, -1, 6 }, { 9, 8, 1, 0, 6 }, { 14, 7, 0, 0, 1 },
		{ 14, 6, -1, 0, 6 }, { 8, 5, 0, -1, 6 }, { 7, 0, 0, 0, 1 } };

	//per colour (Blue, Yellow, Green, Red): home column's first row, first column, row step, column step
	private static readonly int[,] homeColumns = { { 7, 1, 0, 1 }, { 1, 7, 1, 0 }, { 7, 13, 0, -1 }, { 13, 7, -1, 0 } };

	//per colour: the square beside the centre where its home points lie
	private static readonly int[,] homeSquares = { { 7, 6 }, { 6, 7 }, { 7, 8 }, { 8, 7 } };

	//per colour: first row and column of its yard's spawn points (Blue NW, Yellow NE, Green SE, Red SW)
	private static readonly float[,] yards = { { 1.5f, 1.5f }, { 1.5f, 10.5f }, { 10.5f, 10.5f }, { 10.5f, 1.5f } };

	private Dictionary<string, GameObject> squares = new Dictionary<string, GameObject>();
	private Dictionary<string, List<GameObject>> paths = new Dictionary<string, List<GameObject>>();
	private Dictionary<string, List<GameObject>> spawnPoints = new Dictionary<string, List<GameObject>>();
	private Dictionary<string, List<GameObject>> homePoints = new Dictionary<string, List<GameObject>>();
	private bool built = false;

	/// <summary>
	/// The board of the loaded level.
	/// </summary>
	public static BlockSystem BS
	{
		get
		{
			if(bs == null)
			{
				bs = FindObjectOfType(typeof(BlockSystem)) as BlockSystem;
				if(bs == null)
					Debug.LogError("Attempt to access instance of BlockSystem singleton earlier than start or without being attached to a gameobjet");
			}
			return bs;
		}
	}

	void Awake()
	{
		if(bs != null && bs != this)
		{
			Debug.LogError("Cannot have two instances of BlockSystem singleton. Self destruction in 3...");
			Destroy(this);
			return;
		}

		bs = this;
		Build();
	}

	/// <summary>
	/// The 58 blocks a pawn of that colour walks: 0 its start, 51 the last square round the board,
	/// 52-56 its home column, 57 the centre. Empty for an unknown colour.
	/// </summary>
	public List<GameObject> GetPath(string colour)
	{
		return ListFor(paths, colour);
	}

	/// <summary>
	/// The 4 points in that colour's yard where its pawns wait. Empty for an unknown colour.
	/// </summary>
	public List<GameObject> GetSpawnPoints(string colour)
	{
		return ListFor(spawnPoints, colour);
	}

	/// <summary>
	/// The 4 blocks beside the centre where that colour's pawns rest at home; each counts as block 57
	/// of its path. Empty for an unknown colour.
	/// </summary>
	public List<GameObject> GetHomePoints(string colour)
	{
		return ListFor(homePoints, colour);
	}

	private List<GameObject> ListFor(Dictionary<string, List<GameObject>> lists, string colour)
	{
		Build();

		List<GameObject> list;
		if(colour != null && lists.TryGetValue(colour, out list))
			return new List<GameObject>(list);

		return new List<GameObject>();
	}

	private void Build()
	{
		if(built)
			return;

		built = true;

		List<GameObject> loop = new List<GameObject>();
		for(int l = 0; l < loopLines.GetLength(0); l++)
			for(int i = 0; i < loopLines[l, 4]; i++)
				loop.Add(Square(loopLines[l, 0] + i * loopLines[l, 2], loopLines[l, 1] + i * loopLines[l, 3]));

		GameObject centre = Square(7, 7);

		for(int k = 0; k < colours.Length; k++)
		{
			string colour = colours[k];

			List<GameObject> path = new List<GameObject>();
			for(int i = 0; i < loop.Count; i++)
				path.Add(loop[(13 * k + i) % loop.Count]);
			for(int i = 0; i < 5; i++)
				path.Add(Square(homeColumns[k, 0] + i * homeColumns[k, 2], homeColumns[k, 1] + i * homeColumns[k, 3]));
			path.Add(centre);

			for(int i = 0; i < path.Count; i++)
				path[i].GetComponent<Block>().SetBlockId(colour, i);
			paths[colour] = path;

			List<GameObject> spawns = new List<GameObject>();
			List<GameObject> homes = new List<GameObject>();
			for(int i = 0; i < 4; i++)
			{
				GameObject spawn = Child("SpawnPoint_" + colour + "_" + (i + 1),
					Position(yards[k, 0] + 2 * (i / 2), yards[k, 1] + 2 * (i % 2), spawnHeight));
				spawns.Add(spawn);

				//a 2 x 2 pattern inside the square beside the centre
				GameObject home = Child("HomePoint_" + colour + "_" + (i + 1),
					Position(homeSquares[k, 0] - 0.25f + 0.5f * (i / 2), homeSquares[k, 1] - 0.25f + 0.5f * (i % 2), blockHeight));
				home.AddComponent<Block>().SetBlockId(colour, path.Count - 1);
				homes.Add(home);
			}
			spawnPoints[colour] = spawns;
			homePoints[colour] = homes;
		}
	}

	//the block at row r, column c, made on first use
	private GameObject Square(int r, int c)
	{
		string blockName = "Block_" + r + "_" + c;
		GameObject go;

		if(!squares.TryGetValue(blockName, out go))
		{
			go = Child(blockName, Position(r, c, blockHeight));
			go.AddComponent<Block>();
			squares[blockName] = go;
		}
		return go;
	}

	private GameObject Child(string childName, Vector3 position)
	{
		GameObject go = new GameObject(childName);
		go.transform.parent = transform;
		go.transform.position = position;
		return go;
	}

	private Vector3 Position(float r, float c, float y)
	{
		return new Vector3((c - 7) * cell, y, (7 - r) * cell);
	}
}
