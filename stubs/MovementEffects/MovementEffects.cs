// Stand-in for the MovementEffects namespace (a coroutine plug-in), which a file only imports; the
// placeholder type below exists only so that the namespace exists.
namespace MovementEffects
{
    internal class MovementEffectsPlaceholder
    {
    }
}
