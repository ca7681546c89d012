// Stand-in for the Unity engine's UnityEngine.UI namespace, which a script only imports.
namespace UnityEngine.UI
{
    internal static class Placeholder { }
}
