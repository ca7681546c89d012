// Stand-in for the Prime31 plug-ins' namespace, which a file only imports; the placeholder type
// below exists only so that the namespace exists.
namespace Prime31
{
    internal class Prime31Placeholder
    {
    }
}
