/*
 * Friend-request panel: OnAddPlayer asks for confirmation and, on OK, AddFriend validates the
 * typed id and sends it. UpdateUI rebuilds one FriendAddItem child per pending request.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendAddUI : MonoBehaviour
{

    public GameObject    mAddFriendItem;
    public FriendItemDetailUI mFriendDetail;
    public UIInput mAddPlayerid;
    public void OnAddPlayer()
    {
        // AddFriend is passed as the OK callback, so validation only runs after the player
        // confirms.
        GameManager.sGameFunctionMgr.Show("是否添加对方为好友！", MessageBox.DialogType.OKCANCEL, AddFriend, null);
    }
    void AddFriend()
    {
        if (mAddPlayerid.value == string.Empty)
        {
            GameManager.sGameFunctionMgr.Show("id不能为空", MessageBox.DialogType.OK, null,null);
            return;
        }
        System.Text.RegularExpressions.Regex digitRegex = new System.Text.RegularExpressions.Regex("[0-9]+");
        System.Text.RegularExpressions.Match digitMatch = digitRegex.Match(mAddPlayerid.value);
        // Ids must be all digits, at least six long and within Int32 range.
        int id;
        // A mixed input such as "12345a" fails because the leftmost digit run "12345" is 5 long,
        // not 6.
        if (digitMatch.Length != mAddPlayerid.value.Length || mAddPlayerid.value.Length < 6 || !int.TryParse(mAddPlayerid.value, out id))//不是数字
        {
            GameManager.sGameFunctionMgr.Show("id不正确", MessageBox.DialogType.OK, null, null);
            return;
        }
        GameManager.Friend.AddFriend(id);
    }
    public void UpdateUI(List<AddFriendInfo> infos)
    {
        // Unity's Destroy takes effect at the end of the frame, so old rows are still children
        // while the new ones are added.
        foreach (Transform item in transform)
        {
            Destroy(item.gameObject);
        }
        // With an empty list the loop never runs, so only the destroy step happens.
        for (int i = 0; i < infos.Count; ++i)
        {
            GameObject friendItem = NGUITools.AddChild(gameObject, mAddFriendItem);
            friendItem.name = "addfriendItem" + i;
            friendItem.transform.localScale = new Vector3(1f, 1f, 1f);
            friendItem.GetComponent<FriendAddItem>().SetFriendDetailDialog(mFriendDetail);
            friendItem.GetComponent<FriendAddItem>().UpdateUI(infos[i]);
            gameObject.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
