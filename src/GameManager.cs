/*
 * A persistent scene object that builds each shared game data object as a static field, creates
 * and connects the network client, pumps it each fixed step, and saves per-player settings on
 * pause and on destroy. The statics stay null until Awake has run, and OnDestroy nulls them again
 * and releases the network client. Settings live in files under the persistent data path: a login
 * file read into Net, and one file per account id holding player, room and system data.
 */
using UnityEngine;
using Message;

class GameManager : MonoBehaviour
{
	public string mLoginIp = string.Empty;
	public int mLoginPort;
	public string mVersion = string.Empty;

	public static AvatarPlayer MainPlayer;
	public static PlayerManager PlayerMgr;
	public static CardTableData TableData = null;
	public static GameRewardData RewardData;
    public static CardDefine CardDef;
    public static CardLogic CardLog;
	public static StoreData Store;
	public static LeaderBoardData Leaderboard;
	public static FriendData Friend;
    public static SystemData msSystemData;
    /// <summary>
    /// Not assigned in this class; Update uses it when Escape is pressed.
    /// </summary>
    public static MessageBox sGameFunctionMgr;//游戏功能处理类
	public static ErrorCodeText ErrorData;//错误信息
	public static RoomData msRoomData;//游戏房间数据
	public static PlayerData msPlayerData;//游戏玩家数据
	public static ChatHistory msChat;//聊天记录

	public static GlobalMsgData msGlobalMsgData;//全局消息数据
	public static bool SpringMessage = false;
	public static bool IsSendDevId = false;

    void Awake()
    {
		Application.targetFrameRate = 120;
		Application.runInBackground = true;
        // Keeps this object and its FixedUpdate network pump alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
		// Root for the StreamFile config files below, so it is set before ReadLoginConfigData
		// runs.
		StreamFile.SetRootPath(Application.persistentDataPath + "/");

		print(Application.persistentDataPath);

        CardDef = new CardDefine();
        CardLog = new CardLogic();
        PlayerMgr = new PlayerManager();
		TableData = new CardTableData();
		RewardData = new GameRewardData();
		Store = new StoreData();
		Leaderboard = new LeaderBoardData();
        Friend = new FriendData();
		ErrorData = new ErrorCodeText();
		msRoomData = new RoomData();
		msPlayerData = new PlayerData();
		msChat = new ChatHistory();
		msGlobalMsgData = new GlobalMsgData();

		Net.msInstance = new Net();
		Net.msInstance.mLoginIp = mLoginIp;
		Net.msInstance.mLoginPort = mLoginPort;
		PlayerData.mversion = mVersion;

		Net.msInstance.SetVersion(3);
		// Runs after the address and port are set and before StartConnect, so whatever it reads
		// into Net is in place before connecting.
		ReadLoginConfigData();
		Net.msInstance.StartConnect();

        msSystemData = new SystemData();

		//ios屏幕不休眠
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
		
	public void OnDestroy()
	{	
		//退出时保存配置文件
		if (Net.msInstance != null)
		{
			uint id = Net.msInstance.GetAccID();
			// With account id 0 nothing is saved, so no "0.cf" file is created.
			if (id != 0)
			{
				WritePlayerConfigData(id);
			}
		}

		string deviceUID = SystemInfo.deviceUniqueIdentifier;

		PlayerMgr = null;
		MainPlayer = null;
		CardLog = null;
		CardDef = null;
		TableData = null;
		RewardData = null;
		Store = null;
		Leaderboard = null;
		Friend = null;
		msSystemData = null;
		ErrorData = null;
		sGameFunctionMgr = null;
		msRoomData = null;
		msPlayerData = null;
		msChat = null;
		msGlobalMsgData = null;
	
		Net.msInstance.Release();
		Net.msInstance = null;
	}

	public void OnApplicationPause(bool paused)
	{
		// Only the transition into pause saves; resuming does nothing.
		if(paused && Net.msInstance != null)
		{
			uint id = Net.msInstance.GetAccID();
			if (id != 0)
			{
				WritePlayerConfigData(id);
			}
		}
	}

	public void FixedUpdate()
	{
		// Net's Service runs once per physics step, not once per rendered frame.
		Net.msInstance.Service();
	}

	private void ReadLoginConfigData()
	{
		StreamFile Config = new StreamFile();
		
		string strfile = "Login.cf";


		if (!Config.HasFile(strfile))
		{
			return;
		}

		Config.Open(strfile, "r");
		Net.msInstance.ReadConfigData(Config);
		Config.Close();

		Config = null;
	}

	public static void WriteLoginConfigData()
	{
		StreamFile Config = new StreamFile();
		
		string strfile = "Login.cf";
		
		if (!Config.HasFile(strfile))
		{
			Config.CreateFile(strfile);
		}

		Config.Open(strfile, "w");
		Net.msInstance.WriteConfigData(Config);
		Config.Close();

		Config = null;
	}

	public static void ReadPlayerConfigData(uint playerID)
	{
		StreamFile Config = new StreamFile();
		// One file per account; for example, id 1234 reads "1234.cf".
		string strfile = playerID.ToString() + ".cf";
		
		if (!Config.HasFile(strfile))
        {
			// Without a file, player and room settings are reset, but system settings are left as
			// they are.
			msPlayerData.ClearConfigData();
			msRoomData.ClearConfigData();
            return;
        }

        Config.Open(strfile, "r");
		// The read order of player, room and system must match the write order in
		// WritePlayerConfigData, since all three share one stream.
		msPlayerData.ReadConfigData(Config);
		msRoomData.ReadConfigData(Config);
		msSystemData.ReadConfigData(Config);
        Config.Close();
		
		Config = null;
	}
	
	public static void WritePlayerConfigData(uint playerID)
	{
		StreamFile Config = new StreamFile();
		
		string strfile = playerID.ToString() + ".cf";

		if (!Config.HasFile(strfile))
		{
			Config.CreateFile(strfile);
		}
		
		Config.Open(strfile, "w");
		msPlayerData.WriteConfigData(Config);
		msRoomData.WriteConfigData(Config);
		msSystemData.WriteConfigData(Config);
		Config.Close();

		Config = null;
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape shows an OK/cancel dialog and passes OutGame as its callback.
            sGameFunctionMgr.Show("您确定退出游戏吗？", MessageBox.DialogType.OKCANCEL, OutGame);
           
        }
    }
	void OutGame()
	{
		Application.Quit();
	}
}
