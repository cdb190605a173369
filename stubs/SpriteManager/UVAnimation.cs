// Stand-in for the old sprite library: UVAnimation, a named run of texture cells played at a frame
// rate. loopCycles -1 loops for ever, 0 plays once, n plays n more times; loopReverse plays each
// cycle forth and back.
using UnityEngine;

public class UVAnimation
{
	public string name;
	public int loopCycles;
	public bool loopReverse;
	public float framerate;

	/// One cell's size in UV space.
	public Vector2 cellSize;

	/// Each frame's lower-left corner in UV space.
	internal Vector2[] frames = new Vector2[0];

	/// Cells are taken row by row from start (the first cell's lower-left corner in UV space); each
	/// row lies one cell below the one before it.
	public void BuildUVAnim(Vector2 start, Vector2 cellSize, int cols, int rows, int totalCells, float fps)
	{
		this.cellSize = cellSize;
		framerate = fps;
		frames = new Vector2[totalCells];
		for (int i = 0; i < totalCells; i++)
		{
			int col = i % cols;
			int row = i / cols;
			frames[i] = new Vector2(start.x + cellSize.x * col, start.y - cellSize.y * row);
		}
	}
}
