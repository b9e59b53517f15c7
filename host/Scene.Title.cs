// The title part of the scene: TitleController and its boards, the stage panel, the hero picker, settings, shop, bingo.
using UnityEngine;

public static partial class Scene
{
	static void BuildTitle()
	{
	}
}
