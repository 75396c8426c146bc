/*
 * Top friend panel that is registered with GameManager.Friend while enabled; UpdateUI refreshes
 * whichever of the friend, request and mail containers are assigned, and toggles the request and
 * unread-mail markers.
 */
using UnityEngine;

public class FriendPanelUI : ClickResponseWidget
{
    public FriendGridUI mFriendContainer;
    public FriendAddUI mFriendAddContainer;
    public FriendEmailUI mFriendEmailContainer;
    public GameObject mAddFriendIcon;
    public GameObject mEmaiIcon;
    void OnEnable()
    {

        // Unlike OnDisable, there is no null check here, so GameManager.Friend must exist before
        // the panel is enabled.
        GameManager.Friend.SetUI(this);
    }

    void OnDisable()
    {
        if (GameManager.Friend != null)
        {
            GameManager.Friend.SetUI(null);
        }
    }
    public void UpdateUI()
    {
        if (mFriendContainer != null)
        {
            mFriendContainer.UpdateUI(GameManager.Friend.GetFriendInfos());
        }
        if (mFriendAddContainer != null)
        {
            mFriendAddContainer.UpdateUI(GameManager.Friend.GetAddFrienInfos());
        }
        if (mFriendEmailContainer != null)
        {
            mFriendEmailContainer.UpdateUI(GameManager.Friend.GetMsgInfos());
        }
        if (GameManager.Friend.GetAddFrienInfos().Count > 0)
        {
            mAddFriendIcon.SetActive(true);
        }
        else
        {
            mAddFriendIcon.SetActive(false);
        }
        // mEmaiIcon is shown whenever GetIsAllRead returns false.
        if (GameManager.Friend.GetIsAllRead())
        {
            mEmaiIcon.SetActive(false);
        }
        else
        {
            mEmaiIcon.SetActive(true);
        }
    }
    public override void OnWidgetClick(int ID)
    {

    }




}
