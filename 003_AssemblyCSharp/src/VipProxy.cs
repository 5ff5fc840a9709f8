/*
 * Sends VIP-related requests over the "default" connection and turns the server's replies and
 * pushed messages into shared VIP state and PureMVC notifications. The constructor registers one
 * handler per message id with MsgUtil. Each handler ignores a message whose error code is not
 * zero. Otherwise it deserializes the body into the matching proto type and then updates
 * VipDataCenter or PlayerData, sends notifications or shows an alert. sVipInfo is the common
 * refresh path: using a card and an expired left time both call it again.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
using PureMVC.Patterns;
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;

public class VipProxy:Proxy
{
    /// <summary>
    /// Registration key for this proxy, passed to the PureMVC base constructor.
    /// </summary>
    public static string NAME = "VipProxy";

    /// <summary>
    /// Fetched once in the constructor and used by every send method.
    /// </summary>
    private IConnection con;
    private int tempVip=0;

    public VipProxy()
        : base(VipProxy.NAME)
    {
        con = ConnectionManager.getConnection("default");
        // Every handler casts its argument to ByteCode, so these ids must be delivered as ByteCode
        // objects.
        MsgUtil.addEventListener("51400801", new MsgUtil.funcDelegate(rUseVipCard));
        MsgUtil.addEventListener("51400804", new MsgUtil.funcDelegate(rVipInfo));
        MsgUtil.addEventListener("51400805", new MsgUtil.funcDelegate(rGetFashion));
        MsgUtil.addEventListener("51400806", new MsgUtil.funcDelegate(rUseFashion));
        MsgUtil.addEventListener("51400803", new MsgUtil.funcDelegate(rGetlift));
        MsgUtil.addEventListener("80400801", new MsgUtil.funcDelegate(rLeftTime));
        MsgUtil.addEventListener("51400802", new MsgUtil.funcDelegate(rGetVipPrice));
        MsgUtil.addEventListener("80400802", ChangeVipFashion);
        MsgUtil.addEventListener("80400803", rVipUpgrade);
    }

    /// <summary>
    /// Chooses a suffix text by vip_type: 100 and 101 share 107599, 102 uses 107600 and 103 uses
    /// 107601. Any other value leaves str empty, so only the prefix text 107602 is shown.
    /// </summary>
    private void ChangeVipFashion(object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80400802 info = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400802)) as Proto80400802;

            String str = "";
            switch (info.vip_type)
            { 
                case 100:
                case 101:
                    str = LanUtil.getValue(107599);
                    break;
                case 102:
                    str = LanUtil.getValue(107600);
                    break;
                case 103:
                    str = LanUtil.getValue(107601);
                    break;
            }

            OperateAlert.getInstance().show(LanUtil.getValue(107602) + str);
        }
    }

    #region 使用换装

    /// <summary>
    /// Wraps the single id into the proto's fashion_item_id list before sending.
    /// </summary>
    public void sUseFashion(int useType)
    {
        Proto11400806 proto = new Proto11400806();
        proto.fashion_item_id.Add(useType);
        con.sendMsg(proto);
    }

    private void rUseFashion(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            AppFacade.getInstance().SendNotification("rUseFashion");
        }
    }

    #endregion 使用换装


    #region 换装信息

    public void sGetFashion()
    {
        BaseCmd cmd = new BaseCmd(11400805);
        con.sendMsg(cmd);
    }

    /// <summary>
    /// The notification body is the proto's own vip_fashion_set list, because the empty list
    /// created first is replaced by that reference.
    /// </summary>
    private void rGetFashion(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto51400805 info = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51400805)) as Proto51400805;
            List<ProtoPairObj> lt = new List<ProtoPairObj>();
            lt = info.vip_fashion_set;
            AppFacade.getInstance().SendNotification("rGetFashion",lt);
        }
    }

    #endregion 获得换装信息


    #region vip升级

    public void sGetlift(int viptype)
    {
        Proto11400803 proto = new Proto11400803();
        proto.vip_type = viptype;
        con.sendMsg(proto);
    }

    /// <summary>
    /// On success this sends a "sVipInfo" notification instead of calling sVipInfo directly; a
    /// failed reply has no effect.
    /// </summary>
    private void rGetlift(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            AppFacade.getInstance().SendNotification("sVipInfo");
        }
        else
        { 
            
        }
    }

    #endregion vip升级


    #region vip信息

    /// <summary>
    /// Sends the fashion request before the info request, so one call produces both an rGetFashion
    /// and an rVipInfo reply.
    /// </summary>
    public void sVipInfo()
    {
        BaseCmd cmd = new BaseCmd(11400804);
        sGetFashion();
        con.sendMsg(cmd);
    }

    /// <summary>
    /// Replaces VipDataCenter.vipInfo with a new object on every reply, so code holding the old
    /// object sees no update. isBuyVip follows from the type: 0 gives false and any other value
    /// gives true. Notifies "rVipInfo" and then "updateVipType" with the type.
    /// </summary>
    private void rVipInfo(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto51400804 info = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51400804)) as Proto51400804;
            VipDataCenter.vipInfo = new VipInfoVO();
            VipDataCenter.vipInfo.vipType = info.vip_type;
            VipDataCenter.vipInfo.isHaveGift = info.isHaveGift;
            VipDataCenter.vipInfo.freePracticeCounts = info.free_dg_pro_cool;
            VipDataCenter.vipInfo.free_divine_get = info.free_divine_get;
            VipDataCenter.vipInfo.free_divine_reset = info.free_divine_reset;
            VipDataCenter.vipInfo.freeTransferCounts = info.free_transfer;
            VipDataCenter.vipInfo.need_gold = info.need_gold;
            VipDataCenter.vipInfo.gold = info.gold;
            VipDataCenter.vipInfo.vip_gift = info.vip_gift;
            VipDataCenter.vipInfo.freeReliveTimes = info.free_relive_times;
            VipDataCenter.vipInfo.freePracticeCounts = info.free_dg_pro_cool;
            if (VipDataCenter.vipInfo.vipType == 0)
            {
                VipDataCenter.isBuyVip = false;
            }
            else
            {
                VipDataCenter.isBuyVip = true;
            }
            this.SendNotification("rVipInfo");
            this.SendNotification("updateVipType",info.vip_type);
        }
    }

    /// <summary>
    /// Builds the shown number from the type, for example vip_type 102 gives 102 % 100 + 1 = 3,
    /// formatted into text 110429. It also stores the type on PlayerData before the three
    /// notifications.
    /// </summary>
    private void rVipUpgrade(object obj)
    {
        if (((ByteCode)obj).getErrorCode() == 0)
        {
            Proto80400803 info = MsgUtil.unSerialize(((ByteCode)obj).getBody(), typeof(Proto80400803)) as Proto80400803;
            OperateAlert.getInstance().show( string.Format(LanUtil.getValue(110429), (info.vip_type % 100 + 1).ToString() ));
            PlayerData.getInstance().data.vipType = info.vip_type;
            this.SendNotification("rVipUpgrade");
            this.SendNotification("updateVipType", info.vip_type);
            AssemblyCSharp.AppFacade.getInstance().SendNotification("changeVipType", info.vip_type);
            
            
            // Asks for login-gift data only while LoginGiftDataCenter.showIcon is set.
            if (LoginGiftDataCenter.showIcon) this.SendNotification("sIsHaveLoginGift");
        }
    }

    #endregion vip信息


    #region 洞府VIP符令使用信息

    /// <summary>
    /// Only stores the id in tempVip; no message is sent.
    /// </summary>
    public void sUseVipCard(Int32 vipID)
    {
        this.tempVip = vipID;
    }

    /// <summary>
    /// Sets isBuyVip to true at once; the rVipInfo reply that follows the refresh overwrites it
    /// from the returned type.
    /// </summary>
    private void rUseVipCard(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            VipDataCenter.isBuyVip = true;
            this.sVipInfo();
        }
    }

    #endregion 洞府VIP符令使用信息


    #region vip时间

    /// <summary>
    /// Acts only when left_time is zero or negative: it refreshes VIP info, announces type 0 and
    /// shows text 107603. A positive time is ignored.
    /// </summary>
    private void rLeftTime(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80400801 info = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400801)) as Proto80400801;
            if(!(info.left_time>0)){
                this.sVipInfo();
                this.SendNotification("updateVipType",0);
                OperateAlert.getInstance().show(LanUtil.getValue(107603));
            }
        }
        
    }

    #endregion vip时间


    #region 购买vip仙号卡

    /// <summary>
    /// Opens the "vip" module with parameter 0.
    /// </summary>
    private void yesHander()
    {
        this.SendNotification("menuOpen", new ModuleParam("vip", 0));
    }

    #endregion 购买vip仙号卡

    internal void sGetVipPrice(int p)
    {
        
    }

    private void rGetVipPrice(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
        }
        
    }
}
