/*
 * Notice board: on Awake, a coroutine fetches the notice text over HTTP, parses it into NotifyData
 * entries and fills one NoticItem slot per notice; OnWidgetClick(ID) shows notice ID in the detail
 * panel. When the reply is empty, the list comes from GameManager.msSystemData instead.
 */
using UnityEngine;
using System.Collections.Generic;
public class NoticItem : MonoBehaviour
{
    public UISprite mIcon;
    public UILabel mTitle;
    
    /// <summary>
    /// Types 0 to 3 pick the icon sprite; any other type keeps the sprite already set, but the
    /// title is always replaced.
    /// </summary>
    public void UpdateUI(int type,string title)
    {
        switch (type)
        {
            case 0://活动
                mIcon.spriteName = "Lg_Noti_data";
                break;
            case 1://新增
                mIcon.spriteName = "Lg_Noti_new";
                break;
            case 2://重要
                mIcon.spriteName = "Lg_Noti_active";
                break;
            case 3://维护
                mIcon.spriteName = "Lg_Noti_maint";
                break;
            default:
                break;
        }
        mTitle.text = title;
    }
}

public class NoticeInfo : MonoBehaviour
{
    public GameObject mNotcieShowPanel;
    public UILabel mTitle;
    public UILabel mTime;
    public UITextList mContent ;


    public NoticItem[] mItem ;

    List<SystemData.NotifyData> info = new List<SystemData.NotifyData>();  
    void Awake()
    {
        StartCoroutine(LoadNotices());
    }
	void Start () {
	
	}
    System.Collections.IEnumerator LoadNotices()
    {
        WWW request = new WWW("http://www.notice-host.example/Info/info.html");

        yield return request;
        // The reply is one '-'-separated list: field 0 is a status, field 1 the count, then four
        // fields per notice.
        string[] infos = request.text.Split('-');
        if (request.text.Length>0)
        {
            if (infos[0] == "2")//获取失败 
            {
                if (GameManager.sGameFunctionMgr != null)
                {
                    GameManager.sGameFunctionMgr.Show("您的网络环境异常，请稍候重试", MessageBox.DialogType.OK, null, null);
                }
            }
            else
            {
                int count = System.Convert.ToInt32(infos[1]);
                info = new List<SystemData.NotifyData>();
                info.Clear();
                for (int i = 0; i < count; i++)
                {
                    SystemData.NotifyData data = new SystemData.NotifyData();
                    // Notice i uses fields 4i+2 to 4i+5 as type, time, title and content, so
                    // notice 1 reads fields 6, 7, 8 and 9; the content is split on '#' into lines.
                    data.Type = System.Convert.ToInt32(infos[i * 4 + 2]);
                    data.strTime = infos[i * 4 + 3];
                    data.strTitle = infos[i * 4 + 4];
                    data.strContent = infos[i * 4 + 5].Split('#');
                    data.ContentCount = data.strContent.Length;
                    info.Add(data);
                }
                // mItem must have at least as many slots as there are notices; slots past the
                // count keep their previous active state.
                for (int i = 0; i < info.Count; i++)
                {
                    mItem[i].gameObject.SetActive(true);
                    mItem[i].UpdateUI(info[i].Type, info[i].strTitle);
                }
            }

        }
        else
        {
            info = GameManager.msSystemData.GetNotifyData();
            for (int i = 0; i < info.Count; i++)
            {
                mItem[i].gameObject.SetActive(true);
                mItem[i].UpdateUI(info[i].Type, info[i].strTitle);
            }
        }
        request.Dispose();
    }
    public void OnWidgetClick(int ID)
    {
        // ID indexes the loaded list, so it must be below info.Count.
        mTitle.text = info[ID].strTitle;
        mTime.text = "发布时间：" + info[ID].strTime;
        mContent.Clear();

        for (int i = 0; i < info[ID].strContent.Length;i++)
        {
            mContent.Add(info[ID].strContent[i]);
        }
        mNotcieShowPanel.SetActive(true);
    }
    public void OnNoticeBack()
    {
        mNotcieShowPanel.SetActive(false);
    }

}
