/*
 * Acts as one row in the mail list, showing a shortened subject and an unread marker. A press
 * shades the row, and the release plays a click and opens that mail's index in the MailPanel. A
 * drag between press and release cancels the tap.
 */
using UnityEngine;
using ZallaDexLogin;
using DarkTonic.MasterAudio;

public class MailButton : MonoBehaviour {
    public UILabel subjectLabel;
    public UILabel readLabel;

    public GameObject parentPanel;
    public MailPanel mailPanel;

    int mailIndex;
    bool ispressing = false;

    UISprite mySprite;

    void Start() {
        mySprite = GetComponent<UISprite>();
    }

    public void setup(string subject, bool read, int index, bool isZalladex = false) {
        // Subjects longer than 12 characters keep their first 10 plus "...". A 13-character
        // subject becomes 13 characters, and one of exactly 12 is shown as is.
        if (subject.Length > 12) {
            subjectLabel.text = subject.Substring(0, 10) + "...";
        } else {
            subjectLabel.text = subject;
        }
        subjectLabel.color = isZalladex ? Color.yellow : Color.white;
        // The unread marker shows only for unread mail.
        readLabel.enabled = !read;
        mailIndex = index;
        // Reactivates the row, which also brings back a template that MailController hid.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// A drag after a press, such as scrolling the list, clears the pressed flag, so the release
    /// that follows opens nothing.
    /// </summary>
    void OnDrag() {
        if (ispressing == true) {
            mySprite.color = Color.white;
        }
        ispressing = false;
    }

    void OnPress(bool pressed) {
        if (pressed == true) {
            mySprite.color = Color.grey;
            ispressing = true;
        } else {
            mySprite.color = Color.white;
            if (ispressing == true) {
                //播放按鈕音效
                MasterAudio.PlaySoundAndForget("Click");
                // Hides the unread marker here at once. MailPanel.setup sends the read update to
                // the server.
                readLabel.enabled = false;
                mailPanel.setup(mailIndex);
            }
            ispressing = false;
        }
    }
}
