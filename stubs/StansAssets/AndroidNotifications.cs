// Stand-in for Stan's Assets' namespace SA.Android.Notifications, which a file only imports; the
// placeholder type below exists only so that the namespace exists.
namespace SA.Android.Notifications
{
    internal class AN_Placeholder
    {
    }
}
