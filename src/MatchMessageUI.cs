/*
 * Mirrors the global match message into the UILabel on the same object. It registers with
 * GameManager.msGlobalMsgData while enabled and clears that registration when disabled. UpdateUI
 * copies the text from GetMatchIno.
 */
using UnityEngine;

public class MatchMessageUI : MonoBehaviour
{

    UILabel mMessageText;
    void Awake()
    {
        mMessageText = gameObject.GetComponent<UILabel>();
    }
    void OnEnable()
    {
        if (GameManager.msGlobalMsgData != null)
        {
            GameManager.msGlobalMsgData.SetMatchUI(this);
        }
    }
    void OnDisable()
    {
        if (GameManager.msGlobalMsgData != null)
        {
            GameManager.msGlobalMsgData.SetMatchUI(null);
        }
    }
    public void UpdateUI()
    {
        mMessageText.text = GameManager.msGlobalMsgData.GetMatchIno();
    }
}
