/*
 * Net drives the client's connection as a NetDriver subclass. It reacts to the connection and
 * login callbacks and decodes each server message it handles in HandleServerMsg, passing the
 * result to the matching GameManager data object or player. Decoding uses either a struct's own
 * FromBytes or StructConvert.ByteToStruct with the struct type. The mNetState field is shared by
 * LogOut, the failure callbacks and OnCheckVersionSucessful: once the login server connects, a
 * version check is requested, and its success either ends a logout or logs in with the stored
 * account. Quick registration keeps the new credentials in fields until the user confirms the
 * dialog, then logs in with them.
 */
using UnityEngine;
using NetWork;
using System;

public class Net : NetDriver
{
    /// <summary>
    /// Static handle through which QuikeRegisterLogin sets the account and logs in, instead of
    /// going through this.
    /// </summary>
    public static Net msInstance; 

    /// <summary>
    /// Values held in mNetState: NetStateNone after a successful version check, NetStateLogout from
    /// LogOut, and NetStateConnectFail after a lost or failed connection unless a logout is
    /// pending.
    /// </summary>
    const int NetStateNone = 0;
    const int NetStateLogout = 1;
    const int NetStateConnectFail = 2;
    /// <summary>
    /// Account type passed to SetAccountInfo when logging in with quick-registered credentials.
    /// </summary>
    const uint AccountTypeQuickRegister = 1;

    int mNetState;   //标识网络状态
    /// <summary>
    /// Filled from the quick-register reply and read by QuikeRegisterLogin when the confirmation
    /// dialog is accepted; they start empty rather than null.
    /// </summary>
    string mAccountname = string.Empty;
    string mPassword = string.Empty;

    /// <summary>
    /// 构造函数
    /// </summary>
    public Net()
    {
        // Base initialisation runs once here; connecting is left to StartConnect, ReLoginIn or
        // TryReConnectServer.
        Init();
        
    }

    public void StartConnect()
    {
        Connect();
    }
    
    /// <summary>
    /// Returns the raw state code, 0, 1 or 2 as set by the private constants above, so callers
    /// compare against those numbers.
    /// </summary>
    public int GetNetState()
    {
        return mNetState;
    }

    /// <summary>
    /// 读配置文件数据
    /// </summary>
    /// <param name="file"></param>
    public void ReadConfigData(StreamFile file)
    {
        // Reads account type, account and password in that order. The order must match
        // WriteConfigData, or each field is read from the wrong position.
        file.Read(out m_dwAccountType);

        file.Read(out m_account);

        file.Read(out m_password);
    }

    /// <summary>
    /// 写配置文件数据
    /// </summary>
    /// <param name="file"></param>
    public void WriteConfigData(StreamFile file)
    {
        // Same order as ReadConfigData; changing one without the other breaks the reading of saved
        // configs.
        file.Write(m_dwAccountType);

        file.Write(m_account);

        file.Write(m_password);
    }

    /// <summary>
    /// 网络消息的回调
    /// </summary>
    /// <param name="srcMsg"></param>
    /// <param name="pData"></param>
    /// <param name="nSize"></param>
    public override void HandleServerMsg(uint srcMsg, byte[] pData, int nSize)
    {
        // The message id is cast to MSG_ENUM; ids without a case fall through the switch and are
        // ignored. pData is the raw payload, and only GAME2CLIENT_SENDCARDS uses nSize.
        switch ((MSG_ENUM)srcMsg)
        {
            #region 登录 录入用户信息
            case MSG_ENUM.CENTER2CLIENT_VERSION:
                MSG_CENTER2CLIENT_VERSION centerversion = new MSG_CENTER2CLIENT_VERSION();
                centerversion.FromBytes(pData);
                GameManager.msPlayerData.IsNewVersion(centerversion.mversion, centerversion.mcontent);
                break;

            // Despite its CLIENT2CENTER name, this id is received from the server here and ends
            // with the main scene loading.
            case MSG_ENUM.CLIENT2CENTER_USER_INFO:
                MSG_CLIENT2CENTER_USER_INFO userinfo = new MSG_CLIENT2CENTER_USER_INFO();
                userinfo.FromBytes(pData);
                // The player info is stored before the config calls. The login config is saved
                // only when the login came from the login scene, then the per-player config is
                // loaded by player id, and the main scene loads asynchronously.
                GameManager.msPlayerData.SetPlayerInfo(userinfo.msPlayerData, userinfo.PhoneShow);
                if (Application.loadedLevelName == "LoginScene")
                {
                    GameManager.WriteLoginConfigData();
                }

                GameManager.ReadPlayerConfigData(userinfo.mPlayerId);

                Application.LoadLevelAsync("MainScene");
                break;

            case MSG_ENUM.CENTER2CLIENT_ROOM_INFO:

                MSG_CENTER2CLIENT_ROOM_INFO roominfo = new MSG_CENTER2CLIENT_ROOM_INFO();
                roominfo.FromBytes(pData);
                GameManager.msRoomData.SetRoomData(roominfo.mRoomInfo);
                break;

            case MSG_ENUM.GAME2CLIENT_UPDATE_NUM_PLAYER:
                MSG_GAME2CLIENT_UPDATE_NUM_PLAYER numplayer = new MSG_GAME2CLIENT_UPDATE_NUM_PLAYER();
                numplayer.FromBytes(pData);
                GameManager.msRoomData.SetRoomPlayerNum(numplayer.mRoomID, numplayer.mNumPlayerList);
                break;
            case MSG_ENUM.CENTER2CLIENT_NOTICE:
                MSG_CENTER2CLIENT_NOTICE notic = new MSG_CENTER2CLIENT_NOTICE();
                notic.FromBytes(pData);
                GameManager.msSystemData.SetNotifyData(notic.mListData);
                break;

            //GameReward的实现和上面的不一样，因为是后面加的，上面时间比较长的一些接口不好改动，所以这里写例子
            //旧的接口有需要的话可以参考这里改一下，用结构的话系统写法简单点
            case MSG_ENUM.CENTER2CLIENT_SET_REWARD_DEST:
                // type is declared in this case, but all switch sections share one scope, so later
                // cases assign it without declaring it again; moving or renaming this declaration
                // breaks them.
                Type type = typeof(MSG_CENTER2CLIENT_SET_REWARD_DEST);
                MSG_CENTER2CLIENT_SET_REWARD_DEST rewardDest = (MSG_CENTER2CLIENT_SET_REWARD_DEST)StructConvert.ByteToStruct(pData, type);
                GameManager.RewardData.SetDestData((GameRewardData.RewardType)rewardDest.mType , rewardDest.mDestData);
                break;

            case MSG_ENUM.CENTER2CLIENT_UPDATE_REWARD_STATE:

                MSG_CENTER2CLIENT_UPDATE_REWARD_STATE rewardstate = new MSG_CENTER2CLIENT_UPDATE_REWARD_STATE();

                rewardstate.FromBytes(pData);

                GameManager.RewardData.UpdateRewardState(rewardstate.mStates);

                break;
            case MSG_ENUM.CENTER2CLIENT_UPDATE_LEADBOARD:
                MSG_CENTER2CLIENT_UPDATE_LEADBOARD leadboard = new MSG_CENTER2CLIENT_UPDATE_LEADBOARD();
                leadboard.FromBytes(pData);
                GameManager.Leaderboard.UpdateData(leadboard.mType, leadboard.mPos, leadboard.mData);
                break;
            case MSG_ENUM.CENTER2CLIENT_SYNCSELF_LEADERBOARD:
                type = typeof(MSG_CENTER2CLIENT_SYNCSELF_LEADERBOARD);
                MSG_CENTER2CLIENT_SYNCSELF_LEADERBOARD syncself = (MSG_CENTER2CLIENT_SYNCSELF_LEADERBOARD)StructConvert.ByteToStruct(pData, type);

                GameManager.Leaderboard.UpdateSelfData(syncself.dwMoneyLevel, syncself.dwTopUPLevel);
                break;

            case MSG_ENUM.CENTER2CLIENT_SET_PLAYERDATANUM:
                type = typeof(MSG_CENTER2CLIENT_SET_PLAYERDATANUM);
                MSG_CENTER2CLIENT_SET_PLAYERDATANUM playerDataNum = (MSG_CENTER2CLIENT_SET_PLAYERDATANUM)StructConvert.ByteToStruct(pData, type);
                // mType is cast to PlayerDataEnum, which selects the player value that is set to
                // mNum.
                GameManager.msPlayerData.SetPlayerData((PlayerDataEnum)playerDataNum.mType, playerDataNum.mNum);
                break;
            case MSG_ENUM.CENTER2CLIENT_USECARD:
                MSG_CENTER2CLIENT_USECARD usecard = new MSG_CENTER2CLIENT_USECARD();
                usecard.FromBytes(pData);
                GameManager.msPlayerData.IsCommitSuccessful(usecard.mResult);
                break;
            #endregion

            #region 邮件 好友系统相关

            //邮件
            case MSG_ENUM.CENTER2CLIENT_SYNC_MAILS:
                MSG_CENTER2CLIENT_SYNC_MAILS mail = new MSG_CENTER2CLIENT_SYNC_MAILS();
                mail.FromBytes(pData);
                GameManager.Friend.SyncMails(mail.mMsgInfos);
                break;
            //好友
            case MSG_ENUM.CENTER2CLIENT_SYNC_FRIENDS:
                MSG_CENTER2CLIENT_SYNC_FRIENDS friends = new MSG_CENTER2CLIENT_SYNC_FRIENDS();
                friends.FromBytes(pData);
                GameManager.Friend.SyncFriends(friends.mFriendInfos);
                break;
            //同步添加
            case MSG_ENUM.CENTER2CLIENT_SYNC_ADDFRIENDS:
                MSG_CENTER2CLIENT_SYNC_ADDFRIENDS addfriends = new MSG_CENTER2CLIENT_SYNC_ADDFRIENDS();
                addfriends.FromBytes(pData);
                GameManager.Friend.SyncAddFriends(addfriends.mAddFriendInfos);
                break;
            //同步新邮件
            case MSG_ENUM.CENTER2CLIENT_ADD_MAIL:
                MSG_CENTER2CLIENT_ADD_MAIL addmail = new MSG_CENTER2CLIENT_ADD_MAIL();
                addmail.FromBytes(pData);
                GameManager.Friend.AddMail(addmail.mMail);
                break;
            //同步添加
            case MSG_ENUM.CLIENT2CENTER_REQ_ADDFRIEND:
                // The CLIENT2CENTER_REQ_ADDFRIEND id is handled here as an incoming message
                // carrying a single add-friend entry, passed to GameManager.Friend like the other
                // mail and friend messages.
                MSG_CLIENT2CENTER_REQ_ADDFRIEND addfriend = new MSG_CLIENT2CENTER_REQ_ADDFRIEND();
                addfriend.FromBytes(pData);
                GameManager.Friend.AddaddFriend(addfriend.mAddFriendInfo);
                break;
            #endregion

            #region 房间和桌子相关
            case MSG_ENUM.CENTER2CLIENT_ENTER_ROOM_RESULT:
                type = typeof(MSG_CENTER2CLIENT_ENTER_ROOM_RESULT);
                MSG_CENTER2CLIENT_ENTER_ROOM_RESULT result = (MSG_CENTER2CLIENT_ENTER_ROOM_RESULT)StructConvert.ByteToStruct(pData, type);

                GameManager.msRoomData.OnEnterRoomResult(result.mResult);
                break;
            case MSG_ENUM.GAME2CLIENT_ENTER_TABLE:
                type = typeof(MSG_GAME2CLIENT_ENTER_TABLE);
                MSG_GAME2CLIENT_ENTER_TABLE enterTable = (MSG_GAME2CLIENT_ENTER_TABLE)StructConvert.ByteToStruct(pData, type);

                GameManager.msRoomData.OnEnterTable(enterTable.mSeatNumber, enterTable.mGameType, enterTable.mBaseMoney, enterTable.mTableId);
                break;
            case MSG_ENUM.GAME2CLIENT_READY:
                type = typeof(MSG_GAME2CLIENT_READY);
                MSG_GAME2CLIENT_READY ready = (MSG_GAME2CLIENT_READY)StructConvert.ByteToStruct(pData, type);

                // The PlayerMgr indexer can return null for an id, in which case the message is
                // dropped.
                Player readyPlayer = GameManager.PlayerMgr[ready.m_playerId];
                if (readyPlayer != null)
                {
                    // mUseDoubleCard is a numeric flag; any non-zero value counts as true.
                    readyPlayer.OnReady(ready.mUseDoubleCard != 0);
                }
                break;
            case MSG_ENUM.GAME2CLIENT_PLAYER_ENTER_TABLE:
                MSG_GAME2CLIENT_PLAYER_ENTER_TABLE playerEnterTable = new MSG_GAME2CLIENT_PLAYER_ENTER_TABLE();
                playerEnterTable.FromBytes(pData);

                int mainSeat = (int)GameManager.MainPlayer.SeatNumber;
                // Converts the server seat into a seat relative to the main player at a three-seat
                // table; adding 3 keeps the difference non-negative before the modulo. For
                // example, with the main player at seat 2, seat 0 maps to (0+3-2)%3 = 1, seat 1
                // maps to 2, and the main player's own seat maps to 0.
                int otherSeat = (int)((playerEnterTable.mSeatNumber + 3 - mainSeat) % 3);

                // Unlike the other cases, the player is fetched by relative seat rather than by
                // id.
                Player player = GameManager.PlayerMgr.GetPlayer(otherSeat);
                if (player != null)
                {
                    player.OnPlayerEnterTable(playerEnterTable.mPlayerId, playerEnterTable.mPlayerName, playerEnterTable.mHeadIndex, playerEnterTable.mSex,
                        playerEnterTable.mTitle, playerEnterTable.mVipLevel, playerEnterTable.mWinratio, playerEnterTable.mSeatNumber);
                }
                break;

            #endregion

            #region 发牌出牌相关
            case MSG_ENUM.GAME2CLIENT_SENDCARDS:

                MSG_GAME2CLIENT_SENDCARDS sendCards = new MSG_GAME2CLIENT_SENDCARDS();

                // This is the only decoder in the switch that is given the payload length as well
                // as the payload.
                sendCards.ConstructFromBytes(pData, nSize);

                // The cards go to the main player first; the table info is then set from the main
                // player's game type, converted to a short.
                GameManager.MainPlayer.OnSendCards(sendCards.mCards, (int)sendCards.mCount, sendCards.nSort);
                GameManager.TableData.SetTableInfo(Convert.ToInt16(GameManager.MainPlayer.GameType));

                break;

            /// <summary>
            /// 玩家发牌
            /// </summary>
            case MSG_ENUM.GAME2CLIENT_PLAYER_SENDCARDS:
                type = typeof(MSG_GAME2CLIENT_PLAYER_SENDCARDS);
                MSG_GAME2CLIENT_PLAYER_SENDCARDS playerSendCards = (MSG_GAME2CLIENT_PLAYER_SENDCARDS)StructConvert.ByteToStruct(pData, type);

                Player sendCardsPlayer = GameManager.PlayerMgr[playerSendCards.mPlayerId];

                if (sendCardsPlayer != null)
                {
                    // Only the count and sort of the cards are passed, not the cards themselves.
                    sendCardsPlayer.OnPlayerSendCards((int)playerSendCards.mCount, (int)playerSendCards.mOutCardSort);
                }
                break;

            /// <summary>
            /// 发单张牌
            /// </summary>
            case MSG_ENUM.GAME2CLIENT_SENDCARD:
                type = typeof(MSG_GAME2CLIENT_SENDCARD);
                MSG_GAME2CLIENT_SENDCARD sendCard = (MSG_GAME2CLIENT_SENDCARD)StructConvert.ByteToStruct(pData, type);

                Player sendCardPlayer = GameManager.PlayerMgr[sendCard.mPlayerId];
                if (sendCardPlayer != null)
                {
                    sendCardPlayer.OnSendCard((int)sendCard.mCardIndex);
                    // The remaining card count drops by one only when the drawing player is found,
                    // so a draw for an unknown id leaves the count unchanged.
                    GameManager.TableData.ReduceRestCardNum(1);
                }

                break;

            case MSG_ENUM.GAME2CLIENT_NOTIFY_OUTCARD:

                type = typeof(MSG_GAME2CLIENT_NOTIFY_OUTCARD);
                MSG_GAME2CLIENT_NOTIFY_OUTCARD notifyOutCard = (MSG_GAME2CLIENT_NOTIFY_OUTCARD)StructConvert.ByteToStruct(pData, type);

                Player notifyPlayer = GameManager.PlayerMgr[notifyOutCard.mPlayerId];
                if (notifyPlayer != null)
                {
                    notifyPlayer.OnNotifyOutCard();
                }
                break;

            case MSG_ENUM.GAME2CLIENT_PLAYER_OUTCARD:
                type = typeof(MSG_GAME2CLIENT_PLAYER_OUTCARD);
                MSG_GAME2CLIENT_PLAYER_OUTCARD playerOutCard = (MSG_GAME2CLIENT_PLAYER_OUTCARD)StructConvert.ByteToStruct(pData, type);

                Player outCardPlayer = GameManager.PlayerMgr[playerOutCard.mPlayerId];
                if (outCardPlayer != null)
                {
                    outCardPlayer.OnOutCard((int)playerOutCard.mCardIndex);
                }

                // Auto-play is flagged only for the local account's own discard: the player id
                // must equal dwAccID in the stored player info, and mIsAutoPlay must be exactly 1.
                if (outCardPlayer != null && outCardPlayer.PlayerID == GameManager.msPlayerData.GetPlayerInfo().dwAccID)
                {
                    if (playerOutCard.mIsAutoPlay == 1)
                    {
                        AvatarPlayer mainPlayer = GameManager.MainPlayer;
                        if (mainPlayer != null)
                            mainPlayer.AutoOutCard = true;
                    }
                }
                break;
            case MSG_ENUM.GAME2CLIENT_NOTIFY_CHECKTONG:
                // The tong and zhao checks decode nothing from the payload and go straight to the
                // main player.
                GameManager.MainPlayer.OnNotifyCheckTong();
                break;
            case MSG_ENUM.GAME2CLIENT_NOTIFY_CHECKZHAO:
                GameManager.MainPlayer.OnNotifyCheckZhao();
                break;
            case MSG_ENUM.GAME2CLIENT_NOTIFY_CHECKHU:
                // No struct is used here: the value is read as a 4-byte uint at byte offset 8 of
                // the payload, so the payload must be at least 12 bytes or BitConverter throws.
                uint HuMingTang = BitConverter.ToUInt32(pData, 8);
                GameManager.MainPlayer.OnNotifyCheckHu(HuMingTang);
                break;
            case MSG_ENUM.CLIENTANDGAME_TONG:
                MSG_CLIENTANDGAME_TONG tong = new MSG_CLIENTANDGAME_TONG();
                // The card object is assigned before FromBytes runs; the hu case below does the
                // same with mQinghu.
                tong.mTongCard = new TongCard();
                tong.FromBytes(pData);
                Player tongPlayer = GameManager.PlayerMgr[tong.mPlayerId];
                if (tongPlayer != null)
                {
                    tongPlayer.OnTong(tong.mTongCard);
                }
                break;
            case MSG_ENUM.CENTER2CLIENT_REQSWAPTONGRESULT:
                MSG_CENTER2CLIENT_REQSWAPTONGRESULT swaptongresult = new MSG_CENTER2CLIENT_REQSWAPTONGRESULT();
                swaptongresult.FromBytes(pData);
                GameManager.MainPlayer.OnNotifyCheckSwapTong(swaptongresult.mResult);
                break;
            case MSG_ENUM.GAME2CLIENT_PLAYER_HU:
                MSG_GAME2CLIENT_PLAYER_HU player_hu = new MSG_GAME2CLIENT_PLAYER_HU();
                player_hu.mQinghu = new QingHu();
                player_hu.FromBytes(pData);
                GameManager.MainPlayer.OnPlayerHu(player_hu.mQinghu);
                break;
            case MSG_ENUM.GAME2CLIENT_HUANG:
                MSG_GAME2CLIENT_HUANG huang = new MSG_GAME2CLIENT_HUANG();
                huang.FromBytes(pData);
                GameManager.MainPlayer.OnCardHuang(huang.mPlayerData);
                break;
            #endregion

            #region 桌子相关
            case MSG_ENUM.GAME2CLIENT_KICK_PLAYER:
                type = typeof(MSG_GAME2CLIENT_KICK_PLAYER);
                MSG_GAME2CLIENT_KICK_PLAYER kickPlayer = (MSG_GAME2CLIENT_KICK_PLAYER)StructConvert.ByteToStruct(pData, type);

                // Being kicked is handled as the local player leaving the table, with the reason
                // code passed on; other players leaving arrive as PLAYER_LEAVE_TABLE below.
                GameManager.msRoomData.OnLeaveTable(kickPlayer.mReason);
                break;

            case MSG_ENUM.GAME2CLIENT_PLAYER_LEAVE_TABLE:
                type = typeof(MSG_GAME2CLIENT_PLAYER_LEAVE_TABLE);
                MSG_GAME2CLIENT_PLAYER_LEAVE_TABLE playerLeave = (MSG_GAME2CLIENT_PLAYER_LEAVE_TABLE)StructConvert.ByteToStruct(pData, type);

                Player leavePlayer = GameManager.PlayerMgr[playerLeave.mPlayerId];

                if (leavePlayer != null)
                {
                    leavePlayer.OnPlayerLeaveTable();
                }
                break;
            case MSG_ENUM.GAME2CLIENT_ESCAPE:
                MSG_GAME2CLIENT_ESCAPE escpae = new MSG_GAME2CLIENT_ESCAPE();
                escpae.FromBytes(pData);
                // Only a dialog is shown; the escaped player's state is not changed here.
                GameManager.sGameFunctionMgr.Show("玩家" + escpae.mPlayerId.ToString() + "意外断开连接或逃跑！",
                                                   MessageBox.DialogType.OK, null, null);
                break;
            #endregion

            #region 退出相关
            case MSG_ENUM.CENTER2CLIENT_LEAVE_ROOM_RESULT:
                type = typeof(MSG_CENTER2CLIENT_LEAVE_ROOM_RESULT);
                MSG_CENTER2CLIENT_LEAVE_ROOM_RESULT outRoomResult = (MSG_CENTER2CLIENT_LEAVE_ROOM_RESULT)StructConvert.ByteToStruct(pData, type);
                GameManager.msRoomData.OnLeaveRoom(outRoomResult.mResult);
                break;          

            case MSG_ENUM.GAME2CLIENT_TABLE_ERROR:
                type = typeof(MSG_GAME2CLIENT_TABLE_ERROR);
                MSG_GAME2CLIENT_TABLE_ERROR tableError = (MSG_GAME2CLIENT_TABLE_ERROR)StructConvert.ByteToStruct(pData, type);
                GameManager.msRoomData.OnTableError(tableError.mResult);
                break;
            case MSG_ENUM.GAME2CLIENT_TABLE_EXTRA_DATA:
                type = typeof(MSG_GAME2CLIENT_TABLE_EXTRA_DATA);
                MSG_GAME2CLIENT_TABLE_EXTRA_DATA extraData = (MSG_GAME2CLIENT_TABLE_EXTRA_DATA)StructConvert.ByteToStruct(pData, type);
                GameManager.MainPlayer.SetExtraData(extraData.mExtraData);
                break;
            #endregion

            #region 聊天相关
            case MSG_ENUM.CENTER2CLIENT_APPLYMATCHRES:
                MSG_CENTER2CLIENT_APPLYMATCHRES applymatchres = new MSG_CENTER2CLIENT_APPLYMATCHRES();
                applymatchres.FromBytes(pData);
                GameManager.msRoomData.OnApplymatchResult(applymatchres.ApplyResult);
               
                break;
            
            case MSG_ENUM.GAME2CLIENT_SEND_FIXEDCHAT:
                type = typeof(MSG_GAME2CLIENT_SEND_FIXEDCHAT);
                MSG_GAME2CLIENT_SEND_FIXEDCHAT Fiexdchat = (MSG_GAME2CLIENT_SEND_FIXEDCHAT)StructConvert.ByteToStruct(pData, type);

                Player chatPlayer = GameManager.PlayerMgr[Fiexdchat.mPlayerId];

                if (chatPlayer != null)
                {
                    chatPlayer.Chat(Fiexdchat.mType, Fiexdchat.mIndex);
                }
                break;
            case MSG_ENUM.GAME2CLIENT_SEND_TEXTCHAT:
                MSG_GAME2CLIENT_SEND_TEXTCHAT textChat = new MSG_GAME2CLIENT_SEND_TEXTCHAT();
                textChat.FromBytes(pData);
                
                Player Textplayer = GameManager.PlayerMgr[textChat.mPlayerId];

                if (Textplayer != null)
                {
                    Textplayer.TextChat(textChat.mText);
                }
                break;


            case MSG_ENUM.CENTER2CLIENT_CHAT:
                MSG_CENTER2CLIENT_CHAT chat = new MSG_CENTER2CLIENT_CHAT();
                chat.FromBytes(pData);
                // AddChat is skipped while the global message data does not exist.
                if (GameManager.msGlobalMsgData != null)
                    GameManager.msGlobalMsgData.AddChat(chat.mContent, chat.mIsclear);
                break;
            #endregion

            #region 开房相关
            case MSG_ENUM.GAME2CLIENT_UPDATE_PERSONAL_TABLES:
                MSG_GAME2CLIENT_UPDATE_PERSONAL_TABLES tables = new MSG_GAME2CLIENT_UPDATE_PERSONAL_TABLES();
                tables.FromBytes(pData);

                GameManager.msRoomData.SetPersonalRooms(tables.mRooms);

                break;
            #endregion


            #region 比赛相关

            case MSG_ENUM.GAME2CLIENT_UPDATE_MATCHS:

                MSG_GAME2CLIENT_UPDATE_MATCHS matchs = new MSG_GAME2CLIENT_UPDATE_MATCHS();

                matchs.FromBytes(pData);

                GameManager.msRoomData.SetMatchs(matchs.mMatchs);

                break;
            #endregion

            #region 绑定手机相关
            case MSG_ENUM.CENTER2CLIENT_BOUNDRESLT:
                MSG_CENTERANDCLIENT_BOUNDRESLT boundreslt = new MSG_CENTERANDCLIENT_BOUNDRESLT();
                boundreslt.FromBytes(pData);

                GameManager.msPlayerData.PhoneBound(boundreslt.mPhonenum, boundreslt.mBoundId, boundreslt.mBoundStr);
                break;
            case MSG_ENUM.CENTER2CLIENT_UPDATEPASSWORDRES:
                MSG_CENTER2CLIENT_UPDATEPASSWORDRES updatepasswordres = new MSG_CENTER2CLIENT_UPDATEPASSWORDRES();
                updatepasswordres.FromBytes(pData);

                GameManager.msPlayerData.UpdatePassword(updatepasswordres.mIsSucces, updatepasswordres.account, updatepasswordres.passWord);
                break;


            #endregion

            #region 礼品放大处理
            case MSG_ENUM.CENTER2CLIENT_STOREREWARD:
                MSG_CENTER2CLIENT_STOREREWARD storereward = new MSG_CENTER2CLIENT_STOREREWARD();
                storereward.FromBytes(pData);
                GameManager.RewardData.ExChangeResult(storereward.mRewardid);
                break;
            case MSG_ENUM.CENTER2CLIENT_SEND_MONEY:
                type = typeof(MSG_CENTER2CLIENT_SEND_MONEY);
                MSG_CENTER2CLIENT_SEND_MONEY money = (MSG_CENTER2CLIENT_SEND_MONEY)StructConvert.ByteToStruct(pData, type);
                GameManager.msRoomData.OnServerSendMoney(money.mTimes, money.mMoney);
                break;
            #endregion

            #region 顶号下线处理
            case MSG_ENUM.CENTER2CLIENT_REPEATLOGIN:
                // LogOut runs first, so mNetState becomes NetStateLogout before the notice is
                // shown.
                LogOut();
                GameManager.sGameFunctionMgr.Show("您的账号在异地登陆，为保障您的账号安全，请您重新登陆",
                    MessageBox.DialogType.OK, null, null);
                break;

            case MSG_ENUM.CENTER2CLIENT_COMMITCARDRESULT:
                MSG_CENTER2CLIENT_COMMITCARDRESULT commitresult = new MSG_CENTER2CLIENT_COMMITCARDRESULT();
                commitresult.FromBytes(pData);
                GameManager.msPlayerData.CommitResult(commitresult.mResult);
                break;

            case MSG_ENUM.CENTER2CLIENT_MATCHRESULT:
                MSG_CENTER2CLIENT_MATCHRESULT matchresult = new MSG_CENTER2CLIENT_MATCHRESULT();
                matchresult.FromBytes(pData);
                GameManager.msRoomData.MatchResult(matchresult.mMatchNum, matchresult.mMatchMaxNum, matchresult.mSoccor);
                break;
            #endregion

            #region 快速比赛處理
            case MSG_ENUM.CENTER2CLIENT_QUIKEMATCHRESULT:
                MSG_CENTER2CLIENT_QUIKEMATCHRESULT quikematchresult = new MSG_CENTER2CLIENT_QUIKEMATCHRESULT();
                quikematchresult.FromBytes(pData);
                GameManager.msRoomData.QuikeMatchResult(quikematchresult.mResult);
                break;
            case MSG_ENUM.CENTER2CLIENT_QUIKEREGSTER:
                MSG_CENTER2CLIENT_QUIKEREGSTER quikeregster = new MSG_CENTER2CLIENT_QUIKEREGSTER();
                quikeregster.FromBytes(pData);
                // The credentials are kept in fields because the dialog's OK callback,
                // QuikeRegisterLogin, takes no arguments and reads them from there. If no dialog
                // manager exists, no automatic login happens.
                mAccountname = quikeregster.mAccountname;
                mPassword = quikeregster.mPassword;
                if (GameManager.sGameFunctionMgr != null)
                {
                    GameManager.sGameFunctionMgr.Show("一键注册成功，您的账号是：" + quikeregster.mAccountname + ",密码是：" + quikeregster.mPassword, MessageBox.DialogType.OK
                        , QuikeRegisterLogin, null);
                }
                break;
            #endregion

            #region 比赛信息界面
            case MSG_ENUM.CENTER2CLIENT_MATCHMESSAGE:
                MSG_CENTER2CLIENT_MATCHMESSAGE matchmessage = new MSG_CENTER2CLIENT_MATCHMESSAGE();
                matchmessage.FromBytes(pData);
                GameManager.msGlobalMsgData.AddMatchInfo(matchmessage.mInfo);
                break;
            #endregion 

            // The URL reply is matched by the CLIENT2CENTER_GetURL id but decoded as
            // MSG_CENTER2CLIENT_GetURL, which gives the iPhone, PC and APK contents.
            case MSG_ENUM.CLIENT2CENTER_GetURL:
                MSG_CENTER2CLIENT_GetURL url = new MSG_CENTER2CLIENT_GetURL();
                url.FromBytes(pData);
                GameManager.msPlayerData.GetURL(url.mcontentIphone, url.mcontentPc, url.mcontentApk);
                break;
            case MSG_ENUM.CENTER2CLIENT_GETTIME:
                MSG_CENTER2CLIENT_GetTime time = new MSG_CENTER2CLIENT_GetTime();
                time.FromBytes(pData);
                // DateTime.Parse uses the current culture and throws FormatException if the text
                // does not parse; the exception is not caught in this method.
                BeiJingTime.time = DateTime.Parse(time.mcontent);
                break;
            case MSG_ENUM.CENTER2CLIENT_SpringMessage:
                MSG_CENTER2CLIENT_SpringMessage springMessage = new MSG_CENTER2CLIENT_SpringMessage();
                springMessage.FromBytes(pData);
                // Only the exact string "on" enables the flag. Any other value leaves
                // GameManager.SpringMessage as it was, so nothing here turns it off.
                if(springMessage.mcontent=="on")
                {

                    GameManager.SpringMessage = true;
                }
                break;
        }

    }
    /// <summary>
    /// 一键注册完成后进行登录
    /// </summary>
    private void QuikeRegisterLogin()
    {
        // Uses the credentials stored from the quick-register reply; SetAccountInfo must come
        // before Login so the login uses them.
        msInstance.SetAccountInfo(AccountTypeQuickRegister, mAccountname, mPassword);

        msInstance.Login();
    }
    
    public void LogOut()
    {
        // The logout state is set before Disconnect. OnLostConnect and OnConnectFailed write
        // NetStateConnectFail only when no logout is pending, so the state survives them, and the
        // next successful version check ends the logout instead of logging in.
        mNetState = NetStateLogout;
        Disconnect();
    }

    /// <summary>
    /// Start-of-stage callbacks like this one have empty bodies; any progress display comes from
    /// the callers of Connect and ReConnect.
    /// </summary>
    public override void OnStartConnectLoginServer()
    {

    }

    public override void OnConnectLoginServerSucessful()
    {
        // Each connection to the login server starts with a version check; OnCheckVersionSucessful
        // then decides whether to log in.
        ReqCheckVersion();
    }

    public override void OnStartLogin()
    {

    }

    public override void OnLoginSucessful()
    {

    }

    //登录失败
    public override void OnLoginFailed(uint errorCode)
    {
        // A failed login goes back to the login scene if it is not already loaded. Then, if a
        // dialog manager exists, it hides any progress indicator and shows the text
        // GameManager.ErrorData gives for errorCode.
        if (Application.loadedLevelName != "LoginScene")
        {
            Application.LoadLevelAsync("LoginScene");            
        }
        if (GameManager.sGameFunctionMgr != null)
        {            
            GameManager.sGameFunctionMgr.HideProcess();
            GameManager.sGameFunctionMgr.Show(GameManager.ErrorData.GetLoginError(errorCode), MessageBox.DialogType.OK,
                                              null, null);
        }
    }

    public override void OnRegisterFailed(uint errorCode)
    {
        if (GameManager.sGameFunctionMgr != null)
        {
            // Unlike a failed login, a failed registration stays in the current scene and only
            // shows the error.
            GameManager.sGameFunctionMgr.Show(GameManager.ErrorData.GetRegisterError(errorCode), MessageBox.DialogType.OK, null, null);
        }
    }

    /// <summary>
    /// Both retry paths show progress only on the login scene. This one calls ReConnect and is the
    /// OK action of the retry dialogs, while ReLoginIn starts a fresh Connect.
    /// </summary>
    public void TryReConnectServer()
    {
        if (Application.loadedLevelName == "LoginScene")
        {
            GameManager.sGameFunctionMgr.ShowProcess("连接中.......");
        }
        ReConnect();
    }

    public void ReLoginIn()
    {
        if (Application.loadedLevelName == "LoginScene")
        {
            GameManager.sGameFunctionMgr.ShowProcess("连接中.......");
        }
        Connect();
    }

    /// <summary>
    /// These gate and reconnect stage callbacks are left empty, so those stages give no user
    /// feedback here.
    /// </summary>
    public override void OnGetGateInfoSucessful()
    {

    }

    public override void OnGetGateInfoFailed()
    {

    }

    public override void OnStartConnectGateServer()
    {

    }

    public override void OnConnectGateServerSucessful()
    {

    }

    public override void OnStartCheckGateData()
    {

    }

    public override void OnCheckGateSucessful()
    {

    }

    public override void OnCheckGateFailed()
    {

    }

    public override void OnStartReconnect()
    {

    }

    public override void OnConnectFailed()
    {
        // Off the login scene a failed connect is recorded as OnLostConnect records it and returns
        // to the login scene, which shows the retry dialog once it is loaded.
        if (Application.loadedLevelName != "LoginScene")
        {
            if (mNetState != NetStateLogout) mNetState = NetStateConnectFail;
            Application.LoadLevelAsync("LoginScene");
            return;
        }
        // On the login scene the failure is shown at once: OK retries through TryReConnectServer
        // and Cancel hides the dialog. mNetState is left unchanged on this path.
        if (GameManager.sGameFunctionMgr != null)
        {
            GameManager.sGameFunctionMgr.HideProcess();
            GameManager.sGameFunctionMgr.Show("连接服务器失败，重新连接", MessageBox.DialogType.OKCANCEL,
                                               TryReConnectServer, GameManager.sGameFunctionMgr.Hide);
        }
    }

    public override void OnLostConnect()
    {
        // A pending logout is kept so the later version check does not log in again; otherwise the
        // state records a connection failure.
        if (mNetState != NetStateLogout) mNetState = NetStateConnectFail;

        // The per-player config is saved before the scene changes, but only when GetAccID returns
        // a non-zero id.
        uint accId = GetAccID();
        if (accId != 0)
        {
            GameManager.WritePlayerConfigData(accId);
        }

        // Off the login scene it goes back there; on it, any progress indicator is hidden and the
        // same retry dialog as in OnConnectFailed is shown.
        if (Application.loadedLevelName != "LoginScene")
        {
            Application.LoadLevelAsync("LoginScene");
        }
        else
        {           
            GameManager.sGameFunctionMgr.HideProcess();
            GameManager.sGameFunctionMgr.Show("连接服务器失败，重新连接", MessageBox.DialogType.OKCANCEL,
                                               TryReConnectServer, GameManager.sGameFunctionMgr.Hide);
        }
    }

    public override void OnKickPlayer()
    {

    }

    public override void OnCheckVersionSucessful()
    {
        // After a logout the check only resets the state and hides progress, so no automatic login
        // follows.
        if (mNetState == NetStateLogout)
        {
            mNetState = NetStateNone;
            if (GameManager.sGameFunctionMgr != null)
            {
                GameManager.sGameFunctionMgr.HideProcess();
            }
        }
        else
        {
            mNetState = NetStateNone;
            // With no stored account there is nothing to log in with, so the client goes to the
            // login scene if it is not there and stops.
            if (m_account == null)
            {
                if (Application.loadedLevelName != "LoginScene")
                {
                    Application.LoadLevelAsync("LoginScene");
                }
                return;
            }
            
            // Any state other than logout, including NetStateConnectFail, has been cleared to
            // none, and the stored account logs in.
            Login();
            Debug.Log("login");
        }
       
    }
}
