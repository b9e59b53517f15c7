// Stand-in for the Prime31 plug-ins (namespace Prime31), which cannot be had here.
// Hero or Dead only writes `using Prime31;` (Assets/Scripts/ShareBoard.cs) and calls none of its types;
// a namespace with no type in it cannot be imported, so this one placeholder type makes the namespace exist.
namespace Prime31
{
	/// <summary>Placeholder only: the game uses no Prime31 type.</summary>
	public static class Prime31Placeholder { }
}
