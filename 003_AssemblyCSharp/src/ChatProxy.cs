/*
 * Runs the client side of chat as a PureMVC proxy that keeps its own chat-server connection beside
 * the main server connection. The constructor registers a handler for each server message code,
 * connects to the chat scene's address and puts msgHandler on the "chat" frame timer to pump that
 * connection. Once connected, onConnected sends the login message and starts the heartbeat. Public
 * send methods build protobuf requests: horn, horn purchase and flaunt sending go through
 * serverCon, and other chat traffic goes through cons. Replies are decoded and passed on as facade
 * notifications, with voice clips cached in chatMsgData.
 */
using System;
using System.Collections;
using UnityEngine;
using PureMVC.Patterns;
using ProtoBuf;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class ChatProxy : Proxy
{
    public static string NAME = "ChatProxy";

    /// <summary>
    /// Set by the constructor, so it points at the most recently constructed proxy.
    /// </summary>
    public static ChatProxy instances;
    Connection cons;
    IConnection serverCon;
    bool isConnect;

    public delegate string broadcastDelegate(byte[] content);
    Dictionary<int, broadcastDelegate> broadcastDic; //广播配置表

    /// <summary>
    /// Format arguments of the latest auto-broadcast, rebuilt for each message.
    /// </summary>
    object[] tempStr = null;

    public ChatProxy() :
        base(NAME)
    {
        ChatProxy.instances = this;

        IMainConnection mainCon = ConnectionManager.getConnection(ConnectionManager.DEFAULT) as IMainConnection;
        serverCon = ConnectionManager.getConnection("default");//主服务器连接
        // Without player data the constructor stops here, so cons, the listeners and the frame
        // timer are never set up, and every method that sends through cons depends on construction
        // getting past this point.
        if (PlayerData.getInstance().data == null) return;

        broadcastDic = new Dictionary<int, ChatProxy.broadcastDelegate>();
        ProtoSceneAddress chatInfo = mainCon.getSceneVO(PlayerData.getInstance().data.chatScene);
        cons = new Connection(null, 0, "chatConnection");
        cons.bagMax = 3;
        MsgUtil.addEventListener("50200004", returnUnifHistoryMsg);
        MsgUtil.addEventListener("50200005", returnPrivtaeHistoryMsg);
        MsgUtil.addEventListener("50200006", returnVoiceMsg);
        MsgUtil.addEventListener("50200007", rgetFlauntInfo);
        MsgUtil.addEventListener("51400010", refreshHornCount);
        MsgUtil.addEventListener("80200001", returnChatMsg);
        MsgUtil.addEventListener("80200002", returnHornMsg);
        MsgUtil.addEventListener("80200003", returnPrivateChatMsg);
        MsgUtil.addEventListener("80200004", synchronizationChatWin);
        MsgUtil.addEventListener("80200006", returnAutoBroadcasting);
        MsgUtil.addEventListener("80200007", returnBroadcast);
        // Listeners are registered before connecting so that replies arriving right after the
        // connection opens already have handlers.
        connect(chatInfo.address, chatInfo.port);

        // msgHandler on this timer is the only place the shown code calls cons.onBagTimer.
        FrameTimerManager.getInstance("chat").add(1, 0, msgHandler);
    }

    //连聊天服务器
    public void connect(string ip, int port)
    {
        // Registered before each connect and removed inside onConnected, so one handler runs per
        // connection attempt; the address is also stored in ServerConfig.
        MsgUtil.addEventListener("chatConnection", onConnected);
        ServerConfig.single_chatServer = ip;
        ServerConfig.single_chatPort = port;
        // Closing first lets connect be called again to reconnect without leaving the old socket
        // open.
        cons.close();
        cons.connect(ip, port);
    }

    //聊天线程
    void msgHandler()
    {
        // While the chat socket is down, queued packets are left alone.
        if (cons.isConnect())
        {
            cons.onBagTimer();
        }
    }

    //关闭连接
    public void disconnect()
    {
        // Only posts a channel-4 notice to the chat view; the socket itself is not closed here.
        ProtoChatInfo msgContent = new ProtoChatInfo();
        msgContent.channel = 4;
        msgContent.content = "聊天连接断开";
        AppFacade.getInstance().SendNotification("chatMsgNormal", msgContent);
    }

    //广播
    void returnBroadcast(object bc)
    {
        Proto80200007 broadCast = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80200007)) as Proto80200007;
        // type decides the destination: 0 goes only to the scrolling banner, 1 only to the chat
        // window as channel 4, and any other value to both.
        if (broadCast.type != 1)
            Broadcast.Instance.AddBroadcast(broadCast.content);
        if (broadCast.type != 0)
        {
            Hashtable hashTb = new Hashtable();
            hashTb.Add("id", 0);
            hashTb.Add("channel", 4);
            hashTb.Add("content", broadCast.content);
            AppFacade.getInstance().SendNotification("chatMsgBroadcast", hashTb);
        }
    }

    ////////////////////////////////////////////////////////////////////////////聊天连接
    void onConnected(object bc)
    {
        // The keep-alive runs on the default timer every 8 seconds once connected; it is added
        // again on every successful connect.
        FrameTimerManager.getTimer("default").add(8, 0, onChatHeart);
        isConnect = true;
        MsgUtil.removeEventListener("chatConnection");
        // Identifies the account, role and session to the chat server; it is sent as soon as the
        // connection is up.
        Proto.Proto10200001 proto = new Proto.Proto10200001();
        proto.account = ServerConfig.userID;
        proto.role_id = PlayerData.getInstance().data.roleId;
        proto.session = ServerConfig.flag;
        cons.sendMsg(proto);
        ProtoChatInfo msgContent = new ProtoChatInfo();
        msgContent.channel = 4;
        msgContent.content = "聊天连接成功";
        AppFacade.getInstance().SendNotification("chatMsgNormal", msgContent);
    }

    //发送心跳
    void onChatHeart()
    {
        BaseCmd bs = new BaseCmd(10999999);
        cons.sendMsg(bs);
    }


    //发送喇叭
    public void sendHornMsg(string str)
    {
        // Sent over the main server connection, not the chat connection.
        Proto.Proto11400001 proto = new Proto11400001();
        proto.content = str;
        serverCon.sendMsg(proto);
    }

    //购买喇叭
    public void sBuyHorn(int num)
    {
        Proto.Proto11400010 proto = new Proto11400010();
        proto.item_num = num;
        serverCon.sendMsg(proto);
    }

    //发送炫耀
    public void sendFlauntInfo(FlauntSendVO vo)
    {
        Proto11400002 proto = new Proto11400002();
        proto.channel = vo.channel;
        // Flaunts from channel 5 are sent as channel 6; every other channel is passed through
        // unchanged.
        if (vo.channel == 5)
        {
            proto.channel = 6;
        }
        proto.type = vo.type;
        proto.pack_type = vo.pack_type;
        proto.goods_id = vo.goods_id;
        proto.index = vo.index;
        proto.roleID = vo.roleID;
        serverCon.sendMsg(proto);
    }
    //获取炫耀的信息
    public void getFlauntInfo(long flauntID)
    {
        Proto10200007 proto = new Proto10200007();
        proto.flaunt_id = flauntID;
        cons.sendMsg(proto);
    }
    //获取炫耀信息
    void rgetFlauntInfo(object bc)
    {
        // Replies with a non-zero error code are dropped with no notification.
        if ((bc as ByteCode).getErrorCode() != 0) return;
        Proto50200007 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50200007)) as Proto50200007;
        FlauntVO vo = new FlauntVO();
        vo.flaunt_id = proto.flaunt_id;
        vo.msg = proto.msg;
        vo.type = proto.type;

        AppFacade.getInstance().SendNotification("rGetFlauntInfo", vo);
    }

    //刷新喇叭数量
    void refreshHornCount(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) { return; }
        SendHornWindow.getInstance().refreshCount();
    }

    //聊天窗口在同步
    void synchronizationChatWin(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) { return; }
        Proto80200004 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80200004)) as Proto80200004;
        // Only channels 2 and 3 update player state; opra 1 sets the flag to true, and any other
        // opra value sets it to false.
        if (proto.chat_channel == 2)
        {//帮派在同步
            if (proto.opra == 1)
            {//创建帮派
                PlayerData.getInstance().data.factionVo.hasFaction = true;
            }
            else
            {//解散帮派
                PlayerData.getInstance().data.factionVo.hasFaction = false;
            }
        }
        if (proto.chat_channel == 3)
        {//团队在同步
            if (proto.opra == 1)
            {//创建团队
                PlayerData.getInstance().data.teamVo.hasTeam = true;
            }
            else
            {//解散团队
                PlayerData.getInstance().data.teamVo.hasTeam = false;
            }
        }
    }

    //发送聊天内容
    public void sendChatMsg(ChatSendVO vo)
    {
        Proto.Proto10200002 proto = new Proto.Proto10200002();
        proto.channel = vo.channel;
        proto.type = vo.chatType;
        proto.voice_len = vo.voiceLen;
        proto.wcontent = vo.wcontent;
        proto.vcontent = vo.vcontent;
        cons.sendMsg(proto);
    }

    public void sendPrivateMsg(ChatSendVO vo)
    {
        // Players at level 19 or below get an alert and nothing is sent; level 20 is the first
        // level allowed.
        if (PlayerData.getInstance().data.lvl <= 19)
        { // 等级判断
            OperateAlert.getInstance().show(LanUtil.getValue("105116"));
            return;
        }
        Proto.Proto10200003 proto = new Proto10200003();
        proto.dst_role_id = vo.roleid;
        proto.type = vo.chatType;
        proto.voice_len = vo.voiceLen;
        proto.wcontent = vo.wcontent;
        proto.vcontent = vo.vcontent;
        // Voice messages (type 2) are also recorded in chatMsgData.tempVoice with voiceId 0 and
        // the clip's bytes and length.
        if (proto.type == 2)
        {//如果是语音需要加入到列表中以便大师验证后续需要
            VoiceMsgVO voiceVo = new VoiceMsgVO();
            voiceVo.voiceId = 0;
            voiceVo.vcontent = vo.vcontent;
            voiceVo.voiceLength = vo.voiceLen;
            chatMsgData.tempVoice.Add(voiceVo);
        }

        cons.sendMsg(proto);
        vo = null;
    }

    //获取统一频道历史消息
    public void getUnifHistoryMsg(int timestamp)
    {
        Proto.Proto10200004 proto = new Proto.Proto10200004();
        // The caller's timestamp is passed as the offset from which history is requested.
        proto.time_offset = timestamp;
        cons.sendMsg(proto);
    }

    //回应获取统一频道历史消息
    void returnUnifHistoryMsg(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) { return; }
        Proto50200004 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50200004)) as Proto50200004;
        List<ProtoChatInfo> vo = proto.content;
        SendNotification("rUnifHsitoryMsg", vo);
    }


    //获取私聊历史消息
    public void getPriHistoryMsg(VoiceMsgVO vo)
    {
        Proto.Proto10200005 proto = new Proto.Proto10200005();
        proto.peer_role_id = vo.roleID;
        proto.time_offset = vo.timestamp;
        cons.sendMsg(proto);
    }

    //回应获取私聊历史消息
    void returnPrivtaeHistoryMsg(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) { return; }
        Proto50200005 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50200005)) as Proto50200005;
        List<ProtoChatInfo> vo = proto.content;
        SendNotification("rPrivHsitoryMsg", vo);
    }

    //获取语音
    public void getVoiceMsg(object data)
    {
        // Expects a Hashtable with a long under "voice_id" and an int under "channel"; unboxing to
        // any other type throws InvalidCastException.
        Hashtable hashTb = data as Hashtable;
        long voice_id = (long)hashTb["voice_id"];
        // A cached clip is answered straight away with no server request.
        if (chatMsgData.voiceDic.ContainsKey(voice_id))
        {
            SendNotification("rVoiceMsg", chatMsgData.voiceDic[voice_id]);
        }
        else
        {
            Proto.Proto10200006 proto = new Proto10200006();
            proto.voice_id = voice_id;
            proto.channel = (int)hashTb["channel"];
            cons.sendMsg(proto);
        }
    }

    //回复语音消息
    void returnVoiceMsg(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) { return; }
        Proto.Proto50200006 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto50200006)) as Proto50200006;
        VoiceMsgVO vo = new VoiceMsgVO();
        vo.voiceId = proto.voice_id;
        vo.vcontent = proto.content;
        vo.voiceLength = proto.voice_length;
        // Caches the clip in arrival order: saveVoiceList keeps the ids oldest first, and when the
        // count goes past voiceListMaxValue the oldest is evicted. With a maximum of 2 and clips
        // A, B, C, adding C makes the count 3 and A is removed. An id already cached is not stored
        // again, but the new clip is still sent to listeners.
        if (!chatMsgData.voiceDic.ContainsKey(vo.voiceId))
        {
            chatMsgData.saveVoiceList.Add(proto.voice_id);
            chatMsgData.voiceDic[proto.voice_id] = vo;
            if (chatMsgData.voiceDic.Count > chatMsgData.voiceListMaxValue)
            {
                chatMsgData.voiceDic[chatMsgData.saveVoiceList[0]] = null;
                chatMsgData.voiceDic.Remove(chatMsgData.saveVoiceList[0]);
                chatMsgData.saveVoiceList.RemoveAt(0);
            }
        }
        SendNotification("rVoiceMsg", vo);
    }


    //回应聊天消息
    void returnChatMsg(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) { return; }
        Proto80200001 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80200001)) as Proto80200001;
        // Only the first entry of content is forwarded, so the message must carry at least one.
        ProtoChatInfo msgContent = proto.content[0];
        SendNotification("chatMsgNormal", msgContent);
        msgContent = null; proto = null;
    }

    //回应喇叭消息
    void returnHornMsg(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) { return; }
        Proto80200002 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80200002)) as Proto80200002;
        ProtoChatInfo msgContent = proto.content[0];
        SendNotification("chatMsgHorn", msgContent);
        msgContent = null; proto = null;
    }

    //私聊
    void returnPrivateChatMsg(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) { return; }
        Proto80200003 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80200003)) as Proto80200003;
        ProtoChatInfo msgContent = proto.content[0];
        SendNotification("chatMsgPrivate", msgContent);
    }

    //自动广播
    void returnAutoBroadcasting(object bc)
    {
        if ((bc as ByteCode).getErrorCode() != 0) { return; }
        Proto80200006 proto = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80200006)) as Proto80200006;
        // scene_id 0 goes to every scene; any other id is shown only when it matches the player's
        // current scene.
        if (proto.scene_id != 0 && proto.scene_id != PlayerData.getInstance().data.sceneId) { return; }

        Hashtable chatData = new Hashtable();
        int chatId = proto.shout_id;
        chatData.Add("id", chatId);
        chatData.Add("channel", proto.channel_type);
        var mParam = proto.shout_detail_list.Count;
        // Each detail becomes one string at the same index, which fills the template's {0}, {1}
        // and so on in that order.
        tempStr = new object[mParam];
        for (var i = 0; i < mParam; i++)
        {
            tempStr[i] = getStrngByType(proto.shout_detail_list[i]);
        }
        if (chatId == 4001)
        {
            tempStr[1] = tempStr[1];
        }

        // Ids listed under "newRadio" in the NewRadio config are also pushed to the scrolling
        // banner when their template formats.
        List<object> obj = (List<object>)JsonUtil.getMiniObject(ConfigManager.getInstance().getMiniJson("NewRadio"), "newRadio");
        var miniRadio = obj.Count;
        if (chatMsgData.getConfig().ContainsKey(chatId.ToString()))
        {
            string content = JsonUtil.getString(chatMsgData.getConfig(), "" + chatId);
            // A template without {0} is shown as it is, and the computed arguments are ignored.
            if (content.IndexOf("{0}") >= 0)
            {
                try
                {
                    content = string.Format(content, tempStr);
                    chatData.Add("content", content);
                    for (var i = 0; i < miniRadio; i++)
                    {
                        // Compares as strings so that a JSON entry stored as a number still
                        // matches chatId.
                        if (obj[i].ToString() == (chatId).ToString())
                        {
                            Broadcast.Instance.AddBroadcast(content);
                        }
                    }
                }
                catch (Exception)
                {
                    // A template that string.Format rejects, such as one that needs more arguments
                    // than the details supplied, is replaced by a localized notice containing the
                    // id.
                    chatData.Add("content", LanUtil.getValue("105117") + chatId + LanUtil.getValue("105118"));
                }
            }
            else
            {
                chatData.Add("content", content);
            }
        }
        else
        {
            // Ids with no entry in the chat config produce a localized notice that contains the
            // id.
            chatData.Add("content", LanUtil.getValue("105117") + chatId + LanUtil.getValue("105119"));
        }
        AppFacade.getInstance().SendNotification("chatMsgBroadcast", chatData);
    }


    /// <summary>
    /// Turns one broadcast detail into display text according to parse_type: 1 and 2 print the
    /// number, 3 the raw text, 4 a clickable role name, 5 a colored item name and 6 an item link.
    /// Any other type gives an empty string.
    /// </summary>
    string getStrngByType(ProtoShoutDetail detail)
    {
        string str = "";
        switch (detail.parse_type)
        {
            case 1:
                str = detail.single_value.ToString();
                break;
            case 2:
                str = detail.single_id.ToString();
                break;
            case 3:
                str = detail.single_content;
                break;
            case 4:
                str = msgChangeObj(detail.role_info);
                break;
            case 5:
                str = ToolUtil.getItemNameWithColorById(detail.single_id.ToString());
                break;
            case 6:
                FlauntVO vo = new FlauntVO();
                vo.flaunt_id = detail.item_tips.item_id;
                vo.msg = detail.item_tips.msg;
                vo.type = detail.item_tips.type;
                int itemNUm = detail.item_tips.item_num;
                string numStr = (itemNUm > 1) ? "×" + itemNUm : "";
                // The link index is itemDetailArr.Count read before the Add below, so it equals
                // the position vo takes. With 3 items already stored, the link uses 3 and vo lands
                // at index 3. The quantity suffix is shown only for counts above 1.
                str = LanUtil.StringProfile("[url=getItemDetail," + ChatUtil.itemDetailArr.Count + "]" + "[" + ToolUtil.QuasInt[detail.item_tips.color] + "]【" + detail.item_tips.item_name + "】" + "[-][/url]" + numStr);
                ChatUtil.itemDetailArr.Add(vo);
                break;
            default:
                str = "";
                break;
        }
        return str;
    }

    string msgChangeObj(ProtoBrocastRole roleInfo)
    {
        // The link carries role_id and role_name separated by "/", and the name is also the
        // visible underlined text.
        return LanUtil.StringProfile("[u][url=nameClick," + roleInfo.role_id + "/" + roleInfo.role_name + "]" + roleInfo.role_name + "[/u][/url]");
    }
}
