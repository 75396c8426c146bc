/*
 * Rebuilds the mail list: every child row is destroyed, then one FriendEmailItem is created per
 * MessageInfo in list order, each given the shared detail dialog before its data, and the UIGrid
 * is told to reposition.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendEmailUI : MonoBehaviour
{

    public GameObject mMessageItem;
    public FriendEmailDetail mEmailDetail;
    public void UpdateUI(List<MessageInfo> infos)
    {
        foreach (Transform item in transform)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < infos.Count; ++i)
        {
            GameObject mailItem = NGUITools.AddChild(gameObject, mMessageItem);
            mailItem.name = "messageItem" + i;
            mailItem.transform.localScale = new Vector3(1f, 1f, 1f);
            mailItem.GetComponent<FriendEmailItem>().SetFriendDetailDialog(mEmailDetail);
            mailItem.GetComponent<FriendEmailItem>().UpdateUI(infos[i]);
            gameObject.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
