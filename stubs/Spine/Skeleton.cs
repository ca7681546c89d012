// Stand-in for the Spine runtime's Spine.Skeleton: only the colour alpha the game sets.
namespace Spine
{
    public class Skeleton
    {
        public float a = 1;
    }
}
