/*
 * Rebuilds the list of mail rows from GameServer.Mail each time it is enabled, and again when
 * MailPanel calls it after a delete. The template object always serves as the first row. Earlier
 * rows are reused where they exist, and clones of the template are added where they do not. Each
 * row is stacked below the template in steps of buttonHeight, and rows beyond the mail count are
 * destroyed.
 */
using UnityEngine;
using ZallaDexLogin;
using DarkTonic.MasterAudio;

public class MailController : MonoBehaviour {
    public GameObject buttonTemplate;
    public MailButton[] buttons;
    public UIPanel scrollView;

    /// <summary>
    /// Vertical spacing in local units between consecutive rows.
    /// </summary>
    float buttonHeight = 96f;

    public void OnEnable() {
        // With no mail the template and the other rows are hidden, kept for the next list, and the
        // method returns.
        if (GameServer.Mail.Length == 0) {
            buttonTemplate.SetActive(false);
            buttons.SetActive(false);
            return;
        }

        MailButton[] panels = new MailButton[GameServer.Mail.Length];
        // Row 0 is always the template itself, so the loop below starts at 1.
        panels[0] = buttonTemplate.GetComponent<MailButton>();
        var firstPos = buttonTemplate.transform.localPosition;

        var tr = scrollView.cachedTransform;

        for (var i = 1; i < panels.Length; i++) {
            if (buttons.Length <= i) {
                panels[i] = Instantiate(buttonTemplate).GetComponent<MailButton>();
            }
            else {
                panels[i] = buttons[i];
            }
            var tran = panels[i].transform;
            // Assigning parent keeps world scale, so localScale is reset next to keep clones at
            // the template's size.
            tran.parent = tr;
            tran.localPosition = firstPos;
            tran.localScale = Vector3.one;
            // Row i sits buttonHeight * i below the template. For example, row 2 sits at 192 units
            // below it.
            tran.localPosition += new Vector3(0, -(buttonHeight * i), 0);
        }

        for (var i = panels.Length; i < buttons.Length; i++) {
            Destroy(buttons[i].gameObject);
        }

        // The new array becomes the kept set, which the next rebuild reuses.
        buttons = panels;

        for (var i = 0; i < buttons.Length; i++) {
            // Mails whose senderID equals this constant get a yellow subject. The row index passed
            // here is what MailPanel.setup later reads from GameServer.Mail.
            buttons[i].setup(GameServer.Mail[i].subject, GameServer.Mail[i].isRead, i, GameServer.Mail[i].senderID == 100000001);
        }
    }

}
