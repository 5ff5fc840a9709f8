/*
 * Sends talisman requests over the shared "default" connection and turns the server's replies into
 * PureMVC notifications. The constructor registers one handler per reply message id. Each send
 * method builds a request and sends it. Each reply handler reads the body only when the error code
 * is 0, then posts a notification through AppFacade. Info and activation replies go through the
 * shared TalismanVo converter, while the refine reply is packed into a Hashtable.
 */
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
public class TalismanSoulProxy : PureMVC.Patterns.Proxy {
    public static string NAME = "TalismanSoulProxy";
    IConnection con;
    public TalismanSoulProxy():base(NAME){
        // The connection is fetched once here, and every send method reuses it.
        con = ConnectionManager.getConnection("default"); 
        MsgUtil.addEventListener("51402501", rGetTalismanInfo);
        MsgUtil.addEventListener("51402502", rActivityTalisman);
        MsgUtil.addEventListener("51402504", rSoulTailsman); 
    }
    public void sGetTalismanInfo() {
        BaseCmd cmd = new BaseCmd(11402501);
        con.sendMsg(cmd); 
    }
    private void rGetTalismanInfo(object bc)
    {
        ByteCode _bc = bc as ByteCode;
        // On a nonzero error code nothing is deserialized or posted, so views listening for
        // "rGetTalismanSoulInfo" are not notified at all.
        if (_bc.getErrorCode() == 0)
        {
            Proto.Proto51402501 proto = MsgUtil.unSerialize(_bc.getBody(), typeof(Proto.Proto51402501)) as Proto.Proto51402501;
            List<object> list = new List<object>();
            for (int i = 0; i < proto.mw_list.Count; i++) {
                Proto.ProtoMagicWeapon mw = proto.mw_list[i];
                TalismanVo tvo = ProtoMagicWeaponToTalismanData(mw);
                list.Add(tvo); 
            }
            AppFacade.getInstance().SendNotification("rGetTalismanSoulInfo", list);
        }
    }
    //激活法宝
    public void sActivityTalisman(int id) {
        Proto.Proto11402502 proto = new Proto.Proto11402502();
        proto.magicweapon_id = id;
        con.sendMsg(proto); 
    }
    private void rActivityTalisman(object bc)
    {
        ByteCode _bc = bc as ByteCode;
        if (_bc.getErrorCode() == 0){
            Proto.Proto51402502 proto = MsgUtil.unSerialize(_bc.getBody(), typeof(Proto.Proto51402502)) as Proto.Proto51402502;
            // When is_active is false, no "rActivityTalismanSoul" notification is posted.
            if (proto.is_active) {
                Proto.ProtoMagicWeapon mw = proto.mw_curr_id;
                TalismanVo tvo = ProtoMagicWeaponToTalismanData(mw);
                AppFacade.getInstance().SendNotification("rActivityTalismanSoul",tvo); 
            }
        }
    }
    //洗炼法宝
    public void sSoulTailsman(object obj) {
        Proto.Proto11402504 proto = new Proto.Proto11402504();
        // The caller must pass a Hashtable holding an int under "id" and a bool under "autoUse". A
        // missing key or another type makes the unboxing casts throw before anything is sent.
        Hashtable ht = obj as Hashtable;
        proto.mw_id = (int)ht["id"];
        proto.auto_buy = (bool)ht["autoUse"];
        con.sendMsg(proto); 
    }
    private void rSoulTailsman(object bc)
    {
        ByteCode _bc = bc as ByteCode;
        if (_bc.getErrorCode() == 0)
        {
            Proto.Proto51402504 proto = MsgUtil.unSerialize(_bc.getBody(), typeof(Proto.Proto51402504)) as Proto.Proto51402504;
            Hashtable ht = new Hashtable();
            ht["id"] = proto.mw_id;
            ht["qualityLvl"] = proto.qua_star_grade;
            // The packed value splits into grade and star. For example, 23 gives grade 23/10+1 = 3
            // and star 23%10 = 3.
            ht["qualityGrade"] = proto.qua_star_grade / 10+1;
            ht["qualityStar"] = proto.qua_star_grade % 10;
            ht["qualityValue"] = proto.qua_star_progress;
            ht["skillId"] = proto.skill_id;
            ht["skillLvl"] = proto.skill_level;
            AppFacade.getInstance().SendNotification("rSoulTalisman", ht); 
        }
    }
    //更换防御法宝
    public void sChangeTalisman(object obj) {
        Proto.Proto11402505  proto = new Proto.Proto11402505();
        Hashtable ht = obj as Hashtable;
        proto.mw_id = (int)ht["id"];
        proto.put_on = (bool)ht["isPut"];
        con.sendMsg(proto);
    }
    TalismanVo ProtoMagicWeaponToTalismanData(Proto.ProtoMagicWeapon wp) {
        TalismanVo vo = new TalismanVo();
        vo.id = wp.magicweapon_id;//法宝数据ID
        vo.activityState = wp.activate_state;//已激活状态
        vo.rankLvl = wp.rank_star_grade;//进阶等级
        // The grade is derived only for positive values, so 0 gives grade 0 and star 0. For
        // example, 15 gives rankGrade 15/10+1 = 2 and rankStar 15%10 = 5. The quality fields below
        // follow the same rule.
        if(wp.rank_star_grade >0)vo.rankGrade = wp.rank_star_grade / 10+1;
        else{
            vo.rankGrade = 0;
        }
        vo.rankStar = wp.rank_star_grade % 10;//进阶星阶
        vo.rankValue = wp.rank_star_progress;//进阶进度配置当前进阶所需材料进阶
        vo.skillId = wp.skill_id;//法宝当前技能数据ID
        vo.skillLvl = wp.skill_level;//当前技能等级
        vo.qualityLvl = wp.qua_star_grade;//洗炼等级
        if(wp.qua_star_grade > 0)vo.qualityGrade = wp.qua_star_grade / 10+1;
        else{
            vo.qualityGrade = 0;
        }
        vo.qualityStar = wp.qua_star_grade % 10;//星级0-9
        vo.qualityValue = wp.qua_star_progress;//当前洗练进度
        //不是后台发送的数据
        vo.isUpgrade = false;
        return vo;
    }
}
