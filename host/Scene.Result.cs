// The result part of the scene: the result boards, notice boards, share and ranking boards.
using UnityEngine;

public static partial class Scene
{
	static void BuildResult()
	{
	}
}
