/*
 * Drives the match room panel. While enabled it registers with GameManager.msRoomData. UpdateUI
 * fills the labels from the first match, and click IDs toggle sub-panels, send match apply
 * requests or ask to enter a table. mInfo is set only by UpdateUI and is read by click IDs 1 and
 * 2, so those clicks depend on UpdateUI having found at least one match.
 */
using UnityEngine;

public class MatchRoomUI : MonoBehaviour
{
    public GameObject mJoinMatch;
    public GameObject mMatchDetai;
    public UISprite mViewMatch;
    public GameObject mOutGame;
    public UILabel SignUpLabel;
    public GameObject[] mSignUp;
    public UILabel mMatchNeedFee;
    public UILabel[] mTime;
    public UILabel[] mRank;
    public UILabel[] mGold;
    /// <summary>
    /// Caches the first match from the latest UpdateUI; it supplies smallRoomId and IsApplyMatch
    /// for clicks 1 and 2.
    /// </summary>
    RoomData.MatchInfo mInfo;
    public GameObject mQuikeMatch;
    void OnEnable()
    {
        GameManager.msRoomData.SetMatchUI(this);
    }
    void OnDisable()
    {
        if (GameManager.msRoomData != null)
        {
            GameManager.msRoomData.SetMatchUI(null);
        }
    }
    public void OnWidgetClick(int ID)
    {
        switch (ID)
        {
            case 0:
                
                mJoinMatch.SetActive(true);
                break;
            case 1:
                // ID 1 sends an apply request for mInfo's small room with Isapply = 1.
                // StructToBytes serializes the struct and reports the byte count through len,
                // which is passed to SendMessage.
                MSG_CLIENT2CENTER_REQAPPLYMATCH sendMsg = new MSG_CLIENT2CENTER_REQAPPLYMATCH();
                sendMsg.mId = (uint)MSG_ENUM.CLIENT2CENTER_REQAPPLYMATCH;
                sendMsg.mACCID = Net.msInstance.GetAccID();
                sendMsg.smallRoomId = mInfo.smallRoomId;
                sendMsg.Isapply = 1;
                int len = 0;
                byte[] pMsg = NetWork.StructConvert.StructToBytes(sendMsg, out len);
                Net.msInstance.SendMessage(pMsg, len);
                break;
            case 2:
                // If the player has already applied (IsApplyMatch == 1), the client asks to enter
                // the table with the small room id converted to int. Otherwise it sends the same
                // request with Isapply = 0 and shows a progress indicator with empty text.
                if (mInfo.IsApplyMatch == 1)
                {
                    GameManager.msRoomData.ReqEnterTable(System.Convert.ToInt32(mInfo.smallRoomId));
                }
                else
                {
                    MSG_CLIENT2CENTER_REQAPPLYMATCH sendMsg1 = new MSG_CLIENT2CENTER_REQAPPLYMATCH();
                    sendMsg1.mId = (uint)MSG_ENUM.CLIENT2CENTER_REQAPPLYMATCH;
                    sendMsg1.mACCID = Net.msInstance.GetAccID();
                    sendMsg1.smallRoomId = mInfo.smallRoomId;
                    sendMsg1.Isapply = 0;
                    int len1 = 0;
                    byte[] pMsg1 = NetWork.StructConvert.StructToBytes(sendMsg1, out len1);
                    Net.msInstance.SendMessage(pMsg1, len1);
                    GameManager.sGameFunctionMgr.ShowProcess(string.Empty);
                }
                break;
            case 3:
                mJoinMatch.SetActive(false);
                break;
            case 4:
                mMatchDetai.SetActive(true);
                break;
            case 5:
                mMatchDetai.SetActive(false);
                break;
            case 6:
                mQuikeMatch.SetActive(true);
                break;
            case 7:
                mQuikeMatch.SetActive(false);
                break;
            case 8:
                // ID 8 enters the fixed table id 107 instead of one taken from mInfo.
                GameManager.msRoomData.ReqEnterTable(107);
                break;
        }

    }
    /// <summary>
    /// Shows only the first match. Returns with the labels unchanged when there is no match.
    /// </summary>
    public void UpdateUI()
    {
        if (GameManager.msRoomData.GetMatchInofs().Count == 0)
        {
            return;
        }
        mInfo =  GameManager.msRoomData.GetMatchInofs()[0];
        mRank[0].text = mInfo.First;
        mRank[1].text = mInfo.Seccond;
        mRank[2].text = mInfo.Third;
        // The fee label reads "Sign-up requirement: N gold (deducted after entry)". With StartTime
        // 19 and EndTime 20, mTime[0] becomes "19~20点比赛" and mTime[1] becomes
        // "开始时间：19:00~20:00(赛程1小时)".
        mMatchNeedFee.text = "报名条件：" + mInfo.MatchNeedFee.ToString() + "金币（入场后扣除）";
        mTime[0].text = mInfo.StartTime.ToString() + "~" + mInfo.EndTime.ToString() + "点比赛";
        mTime[1].text = "开始时间：" + mInfo.StartTime.ToString() + ":00~" + mInfo.EndTime.ToString() + ":00(赛程1小时)";
        // mTime[2] is cleared before the appends, so repeated UpdateUI calls do not pile up text.
        // It lists the start window, sign-up rule, minimum player count and prize tiers for places
        // 1, 2, 3, 4 to 6 and 7 to 10.
        mTime[2].text = string.Empty;
        mTime[2].text += "开赛时间：" + mInfo.StartTime.ToString() + ":00~" + mInfo.EndTime.ToString() + ":00(赛程1小时)";
        mTime[2].text += "\n开赛前可报名，到点后即可进入";
        mTime[2].text += "\n报名人数不足" +mInfo.Needplayers.ToString()+ "时，比赛自动取消\n";
        mTime[2].text += "\n奖励方式：";
        mTime[2].text +="\n名次1，奖励："+ mInfo.Gold1.ToString() + "奖券";
        mTime[2].text += "\n名次2，奖励：" + mInfo.Gold2.ToString() + "奖券";
        mTime[2].text += "\n名次3，奖励：" + mInfo.Gold3.ToString() + "奖券";
        mTime[2].text += "\n名次4~6，奖励：" + mInfo.Gold4.ToString() + "奖券";
        mTime[2].text += "\n名次7~10，奖励：" + mInfo.Gold5.ToString() + "奖券";
        // Both branches show both mSignUp objects. They differ only in the button label ("join
        // match" or "sign up"), whether mOutGame is shown, and the play or view sprite.
        if (mInfo.IsApplyMatch == 1)
        {
            mSignUp[0].SetActive(true);
            mSignUp[1].SetActive(true);
            SignUpLabel.text = "参与比赛";
            mOutGame.SetActive(true);
            mViewMatch.spriteName = "Match_Text_Play";        
        }
        else
        {
            mSignUp[0].SetActive(true);
            mSignUp[1].SetActive(true);
            SignUpLabel.text = "报名比赛";
            mOutGame.SetActive(false);
            mViewMatch.spriteName = "Match_Text_View";
        }
        // Only the top three prize amounts go to mGold; Gold4 and Gold5 appear only in the
        // mTime[2] text.
        mGold[0].text = mInfo.Gold1.ToString() + "奖券";
        mGold[1].text = mInfo.Gold2.ToString() + "奖券";
        mGold[2].text = mInfo.Gold3.ToString() + "奖券";
        
    }

}
