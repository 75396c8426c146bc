/*
 * Personal room panel. It registers with GameManager.msRoomData while enabled, and UpdateUI passes
 * the full cached room list to the grid. The find button also acts as refresh: with an empty id
 * box it asks the server for the personal room list, and otherwise it searches the cached list by
 * id. OnCreatRoom opens the create dialog only when the player has enough gold.
 */
using UnityEngine;
using System.Collections.Generic;

public class PersonalRoomUI : MonoBehaviour
{

    public PersonalRoomGrid mPersonalRoomContainer;
    public UIInput mRoomId;
    public UISprite mFindroomBtn;
    public GameObject mCreatNewRoom;
    void OnEnable()
    {
        GameManager.msRoomData.SetPerUI(this);
    }
    void OnDisable()
    {
        if (GameManager.msRoomData != null)
        {
            GameManager.msRoomData.SetPerUI(null);
        }
    }
    public void UpdateUI()
    {
        if (mPersonalRoomContainer != null)
        {
            mPersonalRoomContainer.UpdateUI(GameManager.msRoomData.GetPersonalRoom());
        }
    }
    public void OnRoomIdValueChange()
    {
        // The button sprite follows the input: refresh while the box is empty, find once anything
        // is typed.
        if (mRoomId.value == string.Empty)
        {
            mFindroomBtn.spriteName = "Personal_Text_Refresh";
        }
        else
        {
            mFindroomBtn.spriteName = "Friend_Text_find";
        }
    }
    public void OnFindRoom()
    {
        if (mRoomId.value == string.Empty)
        {
            MSG_CLIENT2CENTER_REQPERSONALROOM sendMsg = new MSG_CLIENT2CENTER_REQPERSONALROOM();
            sendMsg.mId = (uint)MSG_ENUM.CLIENT2CENTER_REQPERSONALROOM;
            sendMsg.mAccId = Net.msInstance.GetAccID();
            // The empty-box refresh always asks for room id 106.
            sendMsg.mRoomId = 106;
            byte[] pMsg = sendMsg.ToBytes();
            Net.msInstance.SendMessage(pMsg, pMsg.Length);
        }
        else
        {

            List<RoomData.PersonalRoomInfo> infos = GameManager.msRoomData.GetPersonalRoom();
            RoomData.PersonalRoomInfo info = null;
            for (int i = 0; i < infos.Count; i++)
            {
                // This compares the decimal text of roomID exactly, so input like "0012" or " 12"
                // does not find room 12.
                if (infos[i].roomID.ToString() == mRoomId.value)
                {
                    info = infos[i];
                    break;
                }
            }
      
            if (info != null)
            {
                List<RoomData.PersonalRoomInfo> infoes = new List<RoomData.PersonalRoomInfo>();

                infoes.Clear();
                infoes.Add(info);
                // Only the matched room is shown. A new one-item list is built, so the cached room
                // list is not changed.
                mPersonalRoomContainer.UpdateUI(infoes);

            }
            else
            {
                // Message reads "No such room!".
                GameManager.sGameFunctionMgr.Show("没有该房间！", MessageBox.DialogType.OK, null, null);
            }
        }   
    }

    public void OnCreatRoom()
    {
        // A player with 499 gold sees "your gold is below 500, please top up"; 500 or more opens
        // the create dialog.
        if (GameManager.msPlayerData.GetPlayerInfo().dwGameMoney < 500)
        {            
            GameManager.sGameFunctionMgr.Show("您的金币不足500，请充值", MessageBox.DialogType.OK, null, null);
            return;
        }
        mCreatNewRoom.SetActive(true);
    }
}
