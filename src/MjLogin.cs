using UnityEngine;

/// <summary>
/// The two login panels that PXInit shows: a new guest account, or the account this device
/// signed in before (PlayerPrefs "pid", with its password kept under "log").
/// </summary>
public class MjLogin : MonoBehaviour
{
    public static bool newAccount;

    /// <summary>
    /// 新帳號
    /// </summary>
    public void NewAccountLogin()
    {
        Loading.Show();
        ZallaDexLogin.GameServer.loginGuest(OnNewAccount);
    }

    /// <summary>
    /// 舊帳號登入
    /// </summary>
    public void NormalLogin()
    {
        Loading.Show();
        ZallaDexLogin.GameServer.login(PlayerPrefs.GetString("pid"), PlayerPrefs.GetString("log"), OnNormalLogin);
    }

    void OnNewAccount(string error, string message)
    {
        if (error != null)
        {
            PXInit.OfflineStart(error);
            return;
        }
        newAccount = true;
        PlayerPrefs.SetString("pid", message);
        PlayerPrefs.SetString("log", ZallaDexLogin.GameServer.playerInfo.pass);
        // The first save, so that loading it ends the wait in StartGameC.
        PXSave.cloudDataSave(true);
        PXSave.cloudDataLoadRequest();
        LoadLanguage();
    }

    void OnNormalLogin(string error, string message)
    {
        if (error != null)
        {
            PXInit.OfflineStart(error);
            return;
        }
        PXSave.cloudDataLoadRequest();
        LoadLanguage();
    }

    void LoadLanguage()
    {
        ZallaDexLogin.GameServer.SetLang(SystemSettings.SettingData.instance.language);
        ZallaDexLogin.GameServer.getLanguage(OnLanguageLoaded);
    }

    void OnLanguageLoaded(string error, string message)
    {
        if (error != null)
        {
            PXInit.OfflineStart(error);
            return;
        }
        PXInit.StartGame(message);
    }
}
