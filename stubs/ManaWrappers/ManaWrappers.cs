// Stand-in for the Mana.Wrappers namespace, which files only import; the placeholder type below
// exists only so that the namespace exists.
namespace Mana.Wrappers
{
    internal class ManaWrappersPlaceholder
    {
    }
}
