// Stand-in for the GUI line-drawing helper: the renderer is not rebuilt, so a line is added to the
// frame's printed GUI block.
using UnityEngine;

public static class Drawing
{
	public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
	{
		Engine.Draw("line " + pointA + "-" + pointB + " " + color);
	}
}
