/*
 * Runs a looping grow, fade and hide cycle for an effect that drives both a Mecanim animator and a
 * Spine skeleton. Update advances one phase at a time with a single timer, which resets to zero on
 * each phase change. Fading lowers the skeleton's alpha to zero, and at the end of hiding the
 * animator's "start" trigger fires again. Update never raises the alpha back up, so the skeleton
 * is only visible again once AniStart is called.
 */
using UnityEngine;
using Spine;

public class MagicIce : MonoBehaviour {

    public enum State{
        Growup = 0,
        Fade = 1,
        Hide = 2
    }

    public Animator m_mecanim;
    public SkeletonAnimator m_spine;
    Skeleton m_skeleton;

    public float m_nowTime;
    public float m_growupTime;
    public float m_fadeTime;
    public float m_hideTime;

    public State m_State;
    
    void Start () {
        // Caches the skeleton whose alpha the fade writes, so m_spine must be assigned before
        // Start.
        m_skeleton = m_spine.skeleton;
        m_nowTime = 0;
        m_State = State.Growup;

        m_mecanim.SetTrigger("start");
    }
    
    void Update () {
        if(m_State == State.Growup)
        {
            m_nowTime += Time.deltaTime;
            if(m_nowTime> m_growupTime)
            {
                // The overshoot past m_growupTime is dropped rather than carried over, so each
                // phase can run up to one frame longer than its set time.
                m_nowTime = 0;
                m_State = State.Fade;
            }
        }
        else if( m_State == State.Fade)
        {
            m_nowTime += Time.deltaTime;
            if(m_nowTime> m_fadeTime)
            {
                m_nowTime = 0;
                m_State = State.Hide;
                m_skeleton.a = 0;
            }
            else
            {
                // Linear fade from 1 to 0: with m_fadeTime 2 and m_nowTime 0.5, alpha is 1 - 0.25
                // = 0.75.
                float alpha = 1 - (m_nowTime / m_fadeTime);
                m_skeleton.a = alpha;
            }
        }
        else if(m_State == State.Hide)
        {
            m_nowTime += Time.deltaTime;
            if(m_nowTime> m_hideTime)
            {
                m_nowTime = 0;
                m_State = State.Growup;

                m_mecanim.SetTrigger("start");
            }
        }
    }

    public void AniStart()
    {
        m_skeleton.a = 1;
    }

}
