/*
 * On click, remembers whether battle report is On, shows the loading panel and waits for
 * GameServer's connection check to call IsGoSave. IsGoSave saves with battle report forced On,
 * then restores the remembered state.
 */
using UnityEngine;
using ZallaDexLogin;

public class ButtonSave : MonoBehaviour
{
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnSave;
    }

    bool m_Battle = false;

    void OnSave(GameObject go)
    {
        if (PxTapGameControl.instance.m_Battle == PxTapGameControl.BattleReport.On)
        { m_Battle = true; }
        else
        { m_Battle = false; }

        Loading.WaitShow();
        GameServer.Internetconnection(IsGoSave);
    }

    void IsGoSave()
    {
        // Forced On so BeforeReportBattle and the save run in that mode, whatever the player's
        // setting.
        PxTapGameControl.instance.m_Battle = PxTapGameControl.BattleReport.On;
        PxTapGameControl.instance.BeforeReportBattle();
        PXSave.save(true);
        Loading.Hide();

        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Tapsave");
        TextEffect.Notice(TextLocalization.Language.text("save"));

        if (m_Battle)
        { PxTapGameControl.instance.m_Battle = PxTapGameControl.BattleReport.On; }
        else
        { PxTapGameControl.instance.m_Battle = PxTapGameControl.BattleReport.Off; }
    }
}
