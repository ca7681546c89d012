/*
 * Shows the player's id and password when the panel opens, and can save a screenshot of it to the
 * device gallery through UM_Camera.
 */
using UnityEngine;

public class PassPanel : MonoBehaviour {

    public UILabel id;
    public UILabel pass;


    void OnEnable() {
        id.text = ZallaDexLogin.GameServer.playerInfo.pid;
        pass.text = ZallaDexLogin.GameServer.playerInfo.pass;
    }

    public void SaveToGallery() {
        // Subscribes just before saving. The handler removes itself when called, so each save
        // fires it once.
        SA_Singleton<UM_Camera>.instance.OnImageSaved += OnImageSaved;
        SA_Singleton<UM_Camera>.instance.SaveScreenshotToGallery();
    }

    void OnImageSaved(UM_ImageSaveResult result) {
        SA_Singleton<UM_Camera>.instance.OnImageSaved -= OnImageSaved;
        // Only success shows a notice. A failed save shows nothing.
        if (result.IsSucceeded) {
            TextEffect.Notice(TextLocalization.Language.text("passSaved"));
        }
    }

}
