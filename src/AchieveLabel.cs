/*
 * Each time the object is enabled, fills its UILabel with the server's Achieve entry keyed by
 * achieve, or "0" when that entry is null.
 */
using UnityEngine;

public class AchieveLabel : MonoBehaviour
{
    public string achieve;
    UILabel label;
    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    void OnEnable()
    {

        if (ZallaDexLogin.GameServer.Achieve[achieve] == null)
        {
            label.text = "0";
        }
        else
        {
            label.text = (string)ZallaDexLogin.GameServer.Achieve[achieve];
        }
        Debug.Log("label.text = 這裡有紀錄 台型 = " + (string)ZallaDexLogin.GameServer.Achieve[achieve]);


    }



}
