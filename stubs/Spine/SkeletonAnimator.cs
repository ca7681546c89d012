// Stand-in for spine-unity's SkeletonAnimator component: it holds the skeleton it would draw,
// made in Awake as the renderer does.
using Spine;
using UnityEngine;

public class SkeletonAnimator : MonoBehaviour
{
    public Skeleton skeleton;

    void Awake()
    {
        skeleton = new Skeleton();
    }
}
