// Stand-in for the Unity engine's UnityEngine.UI namespace, which the game names but doesn't use.
namespace UnityEngine.UI
{
	internal static class Empty { }
}
