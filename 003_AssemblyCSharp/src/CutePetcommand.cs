/*
 * Routes pet notifications to CutePetProxy server requests. Execute switches on the notification
 * name and casts the body to the type each proxy method expects. The proxy is looked up on first
 * use and cached. MountAndPetDataCenter keeps static pet and mount state shared across windows:
 * the selected pet and its model, auto-buy flags and a pet table keyed by id. searchPet reads that
 * table, and callOutPet uses it to select a pet and spawn it as an entity.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using AssemblyCSharp;
using Proto;


public class CutePetcommand : SimpleCommand
{

    /// <summary>
    /// Cached after the first Execute; later runs reuse it.
    /// </summary>
    private CutePetProxy proxy;

    public override void Execute(INotification notification)
    {
        
        object obj = notification.Body;
        string type = notification.Name;

        if (proxy == null)
        {
            proxy = Facade.RetrieveProxy(CutePetProxy.NAME) as CutePetProxy;
        }

        // A name not listed falls through and nothing is sent.
        switch (type)
        {
            case "sGetPetInfo":
                proxy.sPetDetailInfo();
                break;
            case "sGetPetLIst":
                proxy.sPetLists();
                break;
            case "sChangePetName":
                // The body is turned into the new name; a null body throws here.
                proxy.sChangePetName(obj.ToString());
                break;
            case "sFreePetLife":
                proxy.sReleasePet();
                break;
            case "sGetPetGrowUp":
                proxy.getGrowUpinfo();
                break;
            case "sPromotoPetGrowUp":
                // Unboxing needs a boxed int exactly; a boxed long or short throws
                // InvalidCastException.
                proxy.growUpHandler((int)obj);
                break;
            case "sGetPetSoul":
                proxy.sRefinePetSoulInfo();
                break;
            case "sUpdatePetSoul":
                proxy.sForgeSoul((int)obj);
                break;
            case "sFightOrSitePet":
                proxy.sPetFightORrest();
                break;
            case "sGetPetSkillList":
                proxy.sPetSkillList();
                break;
            case "sRealizePetSkill":
                proxy.sPetSkillComprehend((int)obj);
                break;
            case "sGetPetSkillPackList":
                proxy.sPetSkillPackList();
                break;
            case "sLockPetSkill":
                proxy.sLockPetSkill((int)obj);
                break;
            case "sFuseAllSkill":
                proxy.sFuseAllPetSkill((int)obj);
                break;
            case "sAddPetSkillList":
                // "as" gives null for a body of another type instead of throwing, so the proxy
                // receives null.
                proxy.sAddPetSkillList(obj as PetSkillFuseVO);
                break;
            case "sEatPetSkillList":
                proxy.sEatPetSkillList(obj as PetSkillFuseVO);
                break;
            case "sAddPetSkillPack":
                proxy.sAddPetSkillPack(obj as PetSkillFuseVO);
                break;
            case "sEatPetSkillPack":
                proxy.sEatPetSkillPack(obj as PetSkillFuseVO);
                break;
            case "sPetSkillEat":
                proxy.sPetSkillEat(obj as PetSkillFuseVO);
                break;
            case "sListEatList":
                proxy.slistEatList(obj as PetSkillFuseVO);
                break;
            case "sMovePetSkillPack":
                proxy.sPetSkillPackMove(obj as PetSkillFuseVO);
                break;
            case "sFusePet":
                // The body is passed on uncast; the proxy decides its type.
                proxy.sPetFuse(obj);
                break;
            case "sMovePetSkillList":
                proxy.sPetSkillListMove(obj as PetSkillFuseVO);
                break;
            case "sPetMove":
                // A direct cast, so a body that is not a Hashtable throws.
                proxy.sPetMove((System.Collections.Hashtable)obj);
                break;
            case "sEatPetSkill":
                proxy.sEatPetSkill((System.Collections.Hashtable)obj);
                break;
            case "S_PANEL_MONEY":
                proxy.sPanelMoney((Proto.Proto11400152)obj);
                break;
            case "sFuseAdd":
                // Needs a boxed long; a boxed int here would throw.
                proxy.sGetFuseWindowData((long)obj);
                break;
            case "sFuseBuy":
                // Protocol bodies are cast directly and must be of the exact message type.
                proxy.sBuyFuse((Proto11400522)obj);
                break;
            case "sSendProtect":
                proxy.sSendProtect((Proto11400523)obj);
                break;
            case "sDeleteSkill":
                proxy.sDeleteSkill((Proto11400509)obj);
                break;
            case "sAddSkill":
                proxy.sAddSkill((Proto11400504)obj);
                break;
            case "sGetLuck":
                proxy.sGetLuck();
                break;
            case "sCreateSkill":
                proxy.sCreatePetSkill((Proto11400510)obj);
                break;
            case "sChoosePetSkill":
                proxy.sChooseSkill((Proto11400511)obj);
				break;
			case "sMixBook":
				proxy.sMixSkill((Proto11400512)obj);
                break;
        }
    }


}

public class MountAndPetDataCenter
{
    public static int MountLvl = 0;
    public static long currentSelectPet = 0;
    /// <summary>
    /// Keyed by pet id. It must be assigned before searchPet or callOutPet run.
    /// </summary>
    public static Dictionary<long, ProtoBaseBeastInfo> _petDetailInfoDic;
    public static int petForgeSoulAutoBuy = 0;//是否勾选自动
    /// <summary>
    /// Model id used when no pet is chosen; CutePetWindow.destroy resets it to this value.
    /// </summary>
    public static int currentSelectPetModel = 70000001;//默认选中
    public static bool firstOpen = false;
    public static UIAtlasSimpleBg lastSelectetPetImage = null;
    /// <summary>
    /// Maps pet id to the sprite marking that pet as selected.
    /// </summary>
    public static Dictionary<long, UISprite> selectetPetImageDic;//存放选中小宠物的sprite
    public static bool mountAutoBuy = false;
    public static bool petGrowAutoBuy = false;
    public static bool petSoulAutoBuy = false;
    public static bool petSkillAutoBuy = false;
    public static PetDetailInfoVO currentVO;

    /// <summary>
    /// 查找宠物
    /// </summary>
    /// <param name="id"></param>
    public static ProtoBaseBeastInfo searchPet(long id)
    {
        // Returns null for an unknown id; a null dictionary throws instead.
        if (_petDetailInfoDic.ContainsKey(id))
        {
            return _petDetailInfoDic[id];
        }

        return null;
    }

    public static List<object> ListPet;

    public static void callOutPet(long id)
    {
        ProtoBaseBeastInfo info = searchPet(id);
        if (info != null)
        {
            currentSelectPet = id;
            // The pet config key is the species number plus ".modelID", so a beast_sort of 5 reads
            // "5.modelID".
            currentSelectPetModel = JsonUtil.getInt(MountEvolutionConfig.getPetConfig(), info.beast_sort.ToString() + ".modelID");
        }if (info != null){
        // Spawns the pet only when the id was found. The same config key is read as a string for
        // srcCid. The pet is placed at 0,0, its level is set from beast_growth, and it is owned by
        // the current player.
        PetData data = new PetData();
        data.roleId = id;
        data.cid = info.beast_sort.ToString();
        data.srcCid = JsonUtil.getString(MountEvolutionConfig.getPetConfig(), data.cid.ToString() + ".modelID");
        data.nickname = info.beast_name;
        data.kind = AnKind.PET;
        data.category = "mounts";
        data.px = 0;
        data.py = 0;
       data.lvl = info.beast_growth;
                data.ownerId = PlayerData.getInstance().data.roleId;
                data.spd = 1;
                data.self = true;
                ThingUtil.addPet(data);
    }
    }
}
