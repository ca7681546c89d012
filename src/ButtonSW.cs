/*
 * On press, not release, brings this tab button in front of its partner (depths 5 and 6 over 3 and
 * 4), sizes both to OnPix and OffPix, and shows only this button's label.
 */
using UnityEngine;

public class ButtonSW : MonoBehaviour
{
    public UISprite MyButton;
    public UISprite SwButton;
    public UILabel MyButtonTxt;
    public UILabel SwButtonTxt;
    public GameObject MyLabel;
    public GameObject SwLabel;

    public Vector2 OnPix;
    public Vector2 OffPix;

    public void OnPress(bool pressed)
    {
        if (!pressed) return;

        MyButton.depth = 5;
        MyButtonTxt.depth = 6;
        MyButton.width = (int)OnPix.x;
        MyButton.height = (int)OnPix.y;
        MyLabel.SetActive(true);

        SwButton.depth = 3;
        SwButtonTxt.depth = 4;
        SwButton.width = (int)OffPix.x;
        SwButton.height = (int)OffPix.y;
        SwLabel.SetActive(false);
    }

}
