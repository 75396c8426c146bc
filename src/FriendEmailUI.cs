using UnityEngine;
using System.Collections.Generic;

public class FriendEmailUI : MonoBehaviour
{

    public GameObject mMessageItem;
    public FriendEmailDetail mEmailDetail;
    /// <summary>
    /// Rebuilds the mail rows; old rows are destroyed at end of frame.
    /// </summary>
    public void UpdateUI(List<MessageInfo> infos)
    {
        foreach (Transform item in transform)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < infos.Count; ++i)
        {
            GameObject friendItem = NGUITools.AddChild(gameObject, mMessageItem);
            friendItem.name = "messageItem" + i;
            friendItem.transform.localScale = new Vector3(1f, 1f, 1f);
            friendItem.GetComponent<FriendEmailItem>().SetFriendDetailDialog(mEmailDetail);
            friendItem.GetComponent<FriendEmailItem>().UpdateUI(infos[i]);
            // The grid is only told to reposition when at least one row is added.
            gameObject.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
