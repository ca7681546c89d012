/*
 * Offers a skill, coin or gem reward and pays it out in steps. OpenUI records the type and amount,
 * shows the matching section and shows the close and see buttons. Collect swaps those for the
 * collect button and, for gems, asks the game server for the real amount. Clicking collect grants
 * the reward by type, through a hero skill buff or SprayCGValue, then clears the stored state and
 * hides the panel.
 */
using UnityEngine;

public class RewardPanel : MonoBehaviour {

    public GameObject m_SkillUI;
    public GameObject m_CoinUI;
    public GameObject m_GemUI;

    public UILabel m_SkillTimeTxt;
    public UILabel m_SkillMsgTxt;
    public UILabel m_CoinTxt;
    public UILabel m_GemTxt;

    public GameObject m_CloseBtn;
    public GameObject m_SeeBtn;
    public GameObject m_CollectBtn;

    /// <summary>
    /// OpenUI sets Type and Currency, the server reply replaces Currency for gems, and OnCollectBtn
    /// clears both after paying.
    /// </summary>
    double Currency = 0;
    string Type = null;

    void Awake()
    {
        UIEventListener.Get(m_SeeBtn).onClick= OnSeeClick;
        UIEventListener.Get(m_CollectBtn).onClick = OnCollectBtn;
    }

    void OnCollectBtn(GameObject go)
    {
        // An unknown or cleared Type matches no case, so nothing is granted, but the panel still
        // resets and closes.
        switch (Type)
        {
            case "skill":
                PxTapGameControl.instance.m_FlyReward[0].m_HeroSkill[5].BuffSkill();
                break;

            case "coin":
                // The coin amount is split over 10 flying objects; SetCoin puts the floored
                // remainder on the last one.
                SprayCGValue.insinstance.SetCoin(10, Currency, PxTapGameControl.instance.m_NowCharacter.gameObject);
                FloatTextPanel.FloatShow(ACValue.instance.SetString(Currency), 20, 1, new Vector3(0, 200,0), 3f, 2f);
                break;

            case "gem":
                // Currency is cast to int and used as the number of gem objects, and each object
                // carries 1.
                SprayCGValue.insinstance.SetGem((int)Currency, 1, PxTapGameControl.instance.m_NowCharacter.gameObject);
                FloatTextPanel.FloatShow(Currency.ToString(),20,2, new Vector3(0, 200, 0), 3f, 2f); 
                break;
        }

        // Reset so the stored reward cannot be paid a second time.
        Type = string.Empty;
        Currency = 0;
        gameObject.SetActive(false);
    }

    void OnSeeClick(GameObject go)
    {
        ZallaDexAds.AdsController.instance.showUnityAd();
    }

    public void OpenUI(string i_Type, double earnCurrency)
    {
        Type = i_Type;
        Currency = earnCurrency;

        switch (i_Type)
        {
            case "skill":
                m_SkillUI.SetActive(true);
                m_CoinUI.SetActive(false);
                m_GemUI.SetActive(false);

                // Example: a duration of 30 with m_Skill6_CD of 20 gives 30 * 0.8 / 2 = 12.
                m_SkillTimeTxt.text = (HeroSkillForm.instance.GetDurationTime(5) * (1f - ArtifactForm.instance.m_Skill6_CD / 100f) / 2f).ToString();
                m_SkillMsgTxt.text = TextLocalization.Language.text("cohtap015") + Mathf.Floor(200 * HeroSkillForm.instance.m_HeroAddition[PxTapGameControl.instance.m_Character]) + TextLocalization.Language.text("cohtap016");
                break;
            case "coin":
                m_CoinUI.SetActive(true);
                m_GemUI.SetActive(false);
                m_SkillUI.SetActive(false);

                m_CoinTxt.text = ACValue.instance.SetString(earnCurrency);
                break;

            case "gem":
                m_GemUI.SetActive(true);
                m_SkillUI.SetActive(false);
                m_CoinUI.SetActive(false);

                // A range is shown because the actual gem amount is only known after the server
                // reply in CheckserverGem.
                m_GemTxt.text = "1 ~ 10"; 
                break;
        }

        // Every open starts in the same state: close and see are shown, and collect stays hidden
        // until Collect runs.
        m_CloseBtn.SetActive(true);
        m_SeeBtn.SetActive(true);
        m_CollectBtn.SetActive(false);
        gameObject.SetActive(true);
    }

    public void Collect()
    {
        // Hides close and see so that only the collect button remains.
        m_CloseBtn.SetActive(false);
        m_SeeBtn.SetActive(false);
        m_CollectBtn.SetActive(true);

        if (Type == "gem")
        {
            Loading.Show();
            ZallaDexLogin.GameServer.adGetGem(CheckserverGem);
        }
    }

    void CheckserverGem(string err, SimpleJSON.JSONClass message)
    {
        Loading.Hide();
        // On an error or a missing reply the amount becomes 0, so collecting then launches no gem
        // objects.
        if (err != null || message == null)
        {
            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
            Currency = 0;
            m_GemTxt.text = Currency.ToString();
            return;
        }
        else
        {
            // The server's getGem value replaces the offered amount and is what OnCollectBtn later
            // pays.
            Currency = message["getGem"].AsDouble;
            m_GemTxt.text = Currency.ToString();
        }
    }
}
