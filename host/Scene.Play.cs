// The play part of the scene: GameplayController and its HUD, the field, fort, heroes, guards, dogs, and the pools.
using UnityEngine;

public static partial class Scene
{
	static void BuildPools()
	{
	}

	static void BuildPlay()
	{
	}
}
