/*
 * Boots the title screen. Awake registers the instance, fixes frame rate and sleep settings, loads
 * the audio scene once per run, picks a language from the system language overridden by the saved
 * "lang" preference, then sets the logo, the game id and ads. Start runs a version check and
 * requests a key update, whose callback shows either the returning-player or the new-account login
 * panel. The static StartGame may show the pass panel for new accounts before StartGameC starts
 * IAP, waits for the save to load and hands over to the HUD and game control. Restart releases
 * server and text state and reloads scene 1.
 */
using UnityEngine;
using System.Collections;
using GameSecurity;
public class PXInit : MonoBehaviour
{
    public string ver = string.Empty;

    public UILabel idLabel;
    public UILabel verLabel;

    public static PXInit instance;
    private string languageFile;
    public GameObject offlineAlert;
    public GameObject oldVerAlert;
    public GameObject normalLogin;
    public GameObject newAccount;
    public GameObject passPanel;


    public PXHUD HUD;
    public UITexture logoTexture;
    private bool keyUpdated;

    public Texture[] logoMats;

    //------verCheck--------
    public static int versionCode = 6;

    /// <summary>
    /// Static, so it outlives scene reloads such as Restart and the additive load is tried at most
    /// once per run.
    /// </summary>
    public static bool audioLoaded;

    public GameObject checkPanel;
    public UILabel checkPanelLabel;

    void Awake()
    {
        instance = this;
        // Time.timeScale is not reset by scene loads, so it is set to 1 on every entry.
        Time.timeScale = 1;
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (!audioLoaded)
        {
            if (!UnityEngine.SceneManagement.SceneManager.GetSceneByName("audio").isLoaded)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("audio", UnityEngine.SceneManagement.LoadSceneMode.Additive);
            }
            audioLoaded = true;
        }

        // The system language gives a default that a saved "lang" preference below can override.
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            SystemSettings.SettingData.instance.language = "jp";
        }
        else if (Application.systemLanguage == SystemLanguage.Chinese
        || Application.systemLanguage == SystemLanguage.ChineseTraditional
        || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            SystemSettings.SettingData.instance.language = "zh-tw";
        }
        else
        {
            SystemSettings.SettingData.instance.language = "en";
        }

        // Only these three saved values override; a missing or other value keeps the system
        // choice.
        if (PlayerPrefs.GetString("lang") == "zh-tw")
        {
            SystemSettings.SettingData.instance.language = "zh-tw";
        }
        else if (PlayerPrefs.GetString("lang") == "en")
        {
            SystemSettings.SettingData.instance.language = "en";
        }
        else if (PlayerPrefs.GetString("lang") == "jp")
        {
            SystemSettings.SettingData.instance.language = "jp";
        }
        // GetFloat returns 0 for a missing key, so a first run starts with both volumes at 0.
        SystemSettings.SettingData.instance.sfxVolume = PlayerPrefs.GetFloat("sound");
        SystemSettings.SettingData.instance.musicVolume = PlayerPrefs.GetFloat("music");

        // logoMats needs at least three textures in zh-tw, en, jp order; any other language falls
        // back to index 0.
        if (SystemSettings.SettingData.instance.language == "zh-tw")
        {
            logoTexture.mainTexture = logoMats[0];
        }
        else if (SystemSettings.SettingData.instance.language == "en")
        {
            logoTexture.mainTexture = logoMats[1];
        }
        else if (SystemSettings.SettingData.instance.language == "jp")
        {
            logoTexture.mainTexture = logoMats[2];
        }
        else
        {
            logoTexture.mainTexture = logoMats[0];
        }

        //基本的遊戲ID設置
        ZallaDexLogin.GameServer.setGame("YOUR_GAME_ID", ver);
        verLabel.text = ver;

        //廣告
        string testKey = "YOUR_TEST_ADS_KEY";
        testKey = "YOUR_ADS_KEY";
        ZallaDexAds.AdsController.init(testKey);
    }

    static void OnTapjoyConnect() { }

    void Start()
    {
        // The version check and the key update run side by side, and neither waits for the other.
        StartCoroutine(VersionChecker("YOUR_GAME_ID"));

        keyUpdated = false;
        ZallaDexLogin.GameServer.updatePKey(this.pKeyUpdated);
    }
    private void pKeyUpdated(string error, string message)
    {
        // The TCP key is only set on success, but the login panels are shown either way.
        if (error == null)
        {
            ZalladexConnection.TcpNetwork.instance.setkey();
        }

        keyUpdated = true;

        //讀取聲音設定
        SystemSettings.SoundSettings.updateVolume();

        //是否有登入過舊帳號
        if (PlayerPrefs.HasKey("log"))
        {
            // A non-empty PXSave playerID wins; otherwise the saved "pid" preference is shown.
            idLabel.text = (PXSave.instance.playerID == string.Empty) ? "ID: " + PlayerPrefs.GetString("pid") : "ID: " + PXSave.instance.playerID;
            normalLogin.SetActive(true);
            newAccount.SetActive(false);
        }
        else
        {
            normalLogin.SetActive(false);
            newAccount.SetActive(true);
            idLabel.text = "New Account";
        }

        //選單音樂開啟
        if (PlayerPrefs.GetFloat("music") == 1)
        {
            DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("menuTheme", true);
        }
    }


    IEnumerator VersionChecker(string gameID)
    {
        WWWForm form = new WWWForm();
        form.AddField("game", gameID);
        WWW wwwPost = new WWW("http://www.gamestudio.example/versionCheck.php", form);

        yield return null;
        yield return wwwPost;


        if (wwwPost.error == null)
        {
            int currentVer = 0;
            // A reply that does not parse leaves currentVer at 0, which never exceeds versionCode,
            // so no alert shows; a network error also leaves the login untouched.
            int.TryParse(wwwPost.text, out currentVer);
            if (currentVer > versionCode)
            {
                normalLogin.transform.parent.gameObject.SetActive(false);
                oldVerAlert.SetActive(true);
                // The login panel's parent is hidden and DownloadNewVersion is scheduled through
                // GoUtil.Delay with 2 as its delay.
                GoUtil.Delay(DownloadNewVersion, 2, true);
            }
        }
    }

    /// <summary>
    /// Static entry point that goes through instance, so it needs this object enabled, because
    /// OnDisable clears instance. An empty languagefile skips appending.
    /// </summary>
    public static void StartGame(string languagefile)
    {

        if (languagefile.Length > 0)
        {
            TextLocalization.Language.appendLanguage(languagefile);
        }

        //若是新帳號要求改名
        if (MjLogin.newAccount)
        {
            // Clearing the flag here means StartGameC's wait loop cannot exit early for this
            // account and waits for LoadCheck instead.
            MjLogin.newAccount = false;
            PxTapGameControl.instance.m_CharacterLV = 1;
            instance.StartCoroutine(instance.showPass());
        }
        else
        {
            instance.StartCoroutine(instance.StartGameC());
        }
    }

    public static void OfflineStart(string error)
    {
        Loading.Hide();
        instance.offlineAlert.SetActive(true);
    }

    /// <summary>
    /// Waits a frame, then polls each frame until the pass panel is closed elsewhere, then shows
    /// Loading and continues into StartGameC.
    /// </summary>
    IEnumerator showPass()
    {
        Loading.Hide();
        passPanel.SetActive(true);
        yield return null;
        while (passPanel.activeSelf)
            yield return null;
        yield return null;
        Loading.Show();
        StartCoroutine(StartGameC());
    }

    IEnumerator StartGameC()
    {
        ZalladexIAP.IapController.instance.Init(new string[] { "tcoh.gem.10", "tcoh.gem.60", "tcoh.gem.120", "tcoh.gem.300", "tcoh.gem.600", "tcoh.gem.850"}, OnIapInited, new ZalladexIAP.ZallaDexIAPCallBack(P5UI_210_Mall.OnTransactionCompleted));
        // Polls once a second until PXSave reports a load (LoadCheck non-zero) or
        // MjLogin.newAccount is set.
        while (PXSave.instance.LoadCheck == 0 && !MjLogin.newAccount)
        {
            yield return new WaitForSeconds(1);
        }

        PXSave.UpdateStats(ZallaDexLogin.GameServer.playerStats);

        LoadLevel();
    }

    void OnIapInited(string error, string message)
    {

    }

    /// <summary>
    /// Clearing instance ends the window in which StartGame and OfflineStart can run; LoadLevel and
    /// Restart both reach this point.
    /// </summary>
    void OnDisable()
    {
        instance = null;
    }

    public void LoadLevel()
    {
        HUD.Init();
        PxTapGameControl.instance.StartGame();
        // Deactivating runs OnDisable, which clears instance.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Releases server and text-effect state and clears instance before loading the scene at build
    /// index 1, where Awake sets instance again.
    /// </summary>
    public void Restart()
    {
        ZallaDexLogin.GameServer.Release();
        TextEffect.Release();
        instance = null;
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    public void DownloadNewVersion()
    {
        Application.OpenURL("http://www.gamestudio.example/Qrcode/p3biTap.php");
    }


    /// <summary>
    /// Requests the terms text only until the player has accepted once; checkYes stores that
    /// acceptance under "LeaderBoardCheck" so later runs skip the request.
    /// </summary>
    IEnumerator TermsChecker(string gameID)
    {
        WWWForm form = new WWWForm();
        form.AddField("game", gameID);

        if (PlayerPrefs.HasKey("LeaderBoardCheck") && PlayerPrefs.GetString("LeaderBoardCheck") == "true")
        {
            PxTapGameControl.DeBug("已同意確認過上傳紀錄到排行榜");
        }
        else
        {
            WWW wwwPost = new WWW("http://www.gamestudio.example/termsCheck.php", form);
            yield return wwwPost;


            if (wwwPost.error == null)
            {
                checkPanel.SetActive(true);
                checkPanelLabel.text = wwwPost.text;
                PxTapGameControl.DeBug("第一次彈出確認視窗 : \n" + wwwPost.text);
            }
            else
            {
                PxTapGameControl.DeBug("第2次no彈出視窗");
            }
        }
    }

    public void checkYes()
    {
        PlayerPrefs.SetString("LeaderBoardCheck", "true");
        checkPanel.SetActive(false);
    }



}
