using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// A button set up from code: a click plays its sound and runs its handler.
/// </summary>
public class ButtonGeneric : MonoBehaviour
{
    EventDelegate m_OnClick;
    string m_Sound;

    /// <summary>
    /// The value (0 at every call) is not used.
    /// </summary>
    public void Setup(EventDelegate onClick, string sound, int value)
    {
        m_OnClick = onClick;
        m_Sound = sound;
    }

    void OnClick()
    {
        MasterAudio.PlaySoundAndForget(m_Sound);
        m_OnClick.Execute();
    }
}
