/*
 * Rebuilds the friend list by destroying every child and creating one FriendItem per FriendInfo,
 * named friendItem0, friendItem1 and so on; each row gets the shared detail dialog and send panel
 * before its data, and the UIGrid is flagged to reposition.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendGridUI : MonoBehaviour
{
    public GameObject mFriendItem;
    public FriendItemDetailUI mFriendDetail;
    public SendEmail mSendpanel ;
    public void UpdateUI(List<FriendInfo> infos)
    {
        foreach (Transform item in transform)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < infos.Count; ++i)
        {
            GameObject friendItem = NGUITools.AddChild(gameObject, mFriendItem);
            friendItem.name = "friendItem" + i;
            friendItem.transform.localScale = new Vector3(1f, 1f, 1f);
            friendItem.GetComponent<FriendItem>().SetFriendDetailDialog(mFriendDetail,mSendpanel);
            friendItem.GetComponent<FriendItem>().UpdateUI(infos[i]);
            gameObject.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
