/*
 * Shows another player's equipment and 3D model inside the info window. Start builds twelve slot
 * cells, each an item image, a part placeholder icon and a grid background, at one position from
 * btnPos. setUsData then fills those cells from a Proto50100156 reply, hides the placeholders of
 * worn parts, and rebuilds the rotating model and the refine ring effect. SetEquipWashInfo
 * supplies each item's polish data during that fill, and destroy releases the images, model,
 * effect and the pack atlas.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;

public class OtherPlayerInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Copied into each slot image's cellType only when the cells are built, so it must be set
    /// before Start runs to take effect.
    /// </summary>
    public int imageType = -1;
    /// <summary>
    /// Item cells indexed by slot number minus one; null until createChildren runs and again after
    /// destroy.
    /// </summary>
    private List<EquipImage> imageArr = null;
    /// <summary>
    /// Grid backgrounds at depth 4, one per cell, beneath the depth 5 images and placeholders.
    /// </summary>
    private List<UIAtlasSimpleBg> equipGridList;
    /// <summary>
    /// Placeholder icons from atlases equip_0 to equip_11, indexed by equipment part minus one;
    /// setUsData hides the one whose part is worn.
    /// </summary>
    private List<UIAtlasSimpleBg> equipSpriteList;
    private UsData modelData;
    public RotationPlayer playerModel = null;
    private ProtoItem tempItem;

    private UISprite leftBg;
    private UISprite playerBg;
    private UISprite playerAttack;
    private UISprite nameBg;

    /// <summary>
    /// Local x, y of each slot; row i - 1 places slot i, e.g. slot 7 sits at (363, 5) and slot 12
    /// at (267, -341). createChildren reads rows 0 to 11, so the table needs all twelve rows.
    /// </summary>
    private float[,] btnPos = new float[,]{
        {14f,5f}, {14f,-82f}, { 14f,-169f}, { 14f,-256f}, { 14f,-341f}, { 113f,-341f}, { 363f, 5f}
        ,{ 363f,-341f},{ 363f,-256f},{ 363f,-169f},{ 363f,-82f},{ 267f,-341f}
    };
    private UIEffect intensifyRing;
    /// <summary>
    /// createChildren must run before any setUsData call, because imageArr and equipSpriteList are
    /// only created there.
    /// </summary>
    private void Start()
    {
        createChildren();
        this.gameObject.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Releases what createChildren and setUsData made; imageArr is set to null, so the slots
    /// cannot be filled again afterwards.
    /// </summary>
    public void destroy()
    {
        if (intensifyRing != null)
        {
            UnityEngine.Object.Destroy(intensifyRing.gameObject);
            intensifyRing = null;
        }
        DestoryUtil.disposeEquipImage(imageArr);
        imageArr = null;

        if (playerModel != null)
        {
            playerModel.destroy();
        }
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("pack", "uiatlas"));
    }
    protected void createChildren()
    {
        imageArr = new List<EquipImage>();
        equipSpriteList = new List<UIAtlasSimpleBg>();
        equipGridList = new List<UIAtlasSimpleBg>();
        string equipImage = "equipImage";
        // Slots are numbered 1 to 12. Each slot gets an item image, a placeholder at depth 5 and a
        // grid at depth 4, all at the same btnPos point, so the image and the placeholder sit over
        // the grid.
        for (int i = 1; i <= 12; i++)
        {
            GameObject packImage = new GameObject();
            EquipImage image = packImage.AddComponent<EquipImage>();
            packImage.name = LanUtil.StringProfile(new string[] { equipImage, i.ToString() });
            packImage.layer = gameObject.layer;
            packImage.transform.parent = gameObject.transform;
            image.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            image.setLocation(btnPos[i - 1, 0], btnPos[i - 1, 1], 0);
            image.setPackImageDepth(5);
            image.showItemCount = false;
            image.showBind = false;
            image.cellType = imageType;
            image.ShowSingleGrid = false;
            imageArr.Add(image);

            // The atlas suffix uses i - 1, so slot 1 loads equip_0; list position, atlas suffix
            // and part - 1 therefore line up when the placeholder is hidden later.
            UIAtlasSimpleBg type = UICreate.createUIAtlasSimpleBg(
                 gameObject, UrlManager.ModuleAtlasPath("pack", "equip_" + (i - 1), "uiatlas"), 0, 0, 1, 1, 0);
            type.name = "GetEquipSprite_" + i;
            type.transform.localPosition = new Vector3(
                 btnPos[i - 1, 0], btnPos[i - 1, 1], 0);
            type.depth = 5;
            equipSpriteList.Add(type);

            UIAtlasSimpleBg img = UICreate.createUIAtlasSimpleBg(
                   gameObject, UrlManager.ModuleAtlasPath("otherToolIcon", "single_grid", "uiatlas"), 0, 0, 1, 1, 0);
            img.name = "single_grid";
            img.depth = 4;
            img.transform.localPosition = new Vector3(btnPos[i - 1, 0], btnPos[i - 1, 1], 0);

            equipGridList.Add(img);
        }
        // Backdrop and title sprites use depths 1 and 2, so they stay under the slot cells.
        leftBg = UICreate.createUISprite(gameObject, "defaultBaseboard1", 189, -170, null, null);
        leftBg.SetDimensions(464, 465);
        leftBg.name = "leftBg";
        leftBg.depth = 1;
        playerBg = UICreate.createUISprite(gameObject, "playerBg", 190, -123, null, null);
        playerBg.depth = 2;
        playerBg.name = "PlayerBg";
        playerAttack = UICreate.createUISprite(gameObject, "fighting", 148, 6, null, null);
        playerAttack.SetDimensions(70, 34);
        playerAttack.depth = 2;
        nameBg = UICreate.createUISprite(gameObject, "titleBg2", 191, 39, null, null);
        nameBg.depth = 2;
        nameBg.SetDimensions(200, 32);
    }
    /// <summary>
    /// Builds the model description and fills the slots from one info reply. Cloth and weapon model
    /// parts are added to equipList and fashionList only when their ids are nonzero, so a zero id
    /// leaves that part off the model.
    /// </summary>
    public void setUsData(Proto50100156 infoData)
    {
        modelData = new UsData();
        modelData.career = infoData.career;
        modelData.IsUI = true;
        modelData.srcCid = AnUtil.getUserCId(infoData.career, infoData.sex);
        modelData.category = "roles";
        modelData.nickname = "";
        modelData.hp = 1;
        modelData.kind = AnKind.USER;
        modelData.wingId = infoData.top_wing_id;
        modelData.wingLvl = infoData.top_wing_level;
        modelData.talismanId = infoData.mw_id;
        // Ranks are grouped by tens: mw_rank_lvl 0 to 9 gives grade 1, and 25 gives 25 / 10 + 1 =
        // 3.
        modelData.talismanGrade = infoData.mw_rank_lvl / 10 + 1;
        modelData.allIntensifyLvl = infoData.equip_refine_view_index;
        EquipVO equip;
        if (infoData.clothes != 0)
        {
            equip = new EquipVO();
            equip = equip.getInstanceEquipVo(equip, infoData.clothes.ToString());
            modelData.equipList.Add(ToolUtil.PART_CLOTH, equip);
        }
        if (infoData.weapon != 0)
        {
            equip = new EquipVO();
            equip = equip.getInstanceEquipVo(equip, infoData.weapon.ToString());
            modelData.equipList.Add(ToolUtil.PART_WEAPON, equip);
        }
        EquipVO equips;
        if (infoData.fashion_clothes != 0)
        {
            equips = new EquipVO();
            equips = equips.getInstanceEquipVo(equips, infoData.fashion_clothes.ToString());
            modelData.fashionList.Add(ToolUtil.PART_CLOTH, equips);
        }
        if (infoData.fashion_weapon != 0)
        {
            equips = new EquipVO();
            equips = equips.getInstanceEquipVo(equips, infoData.fashion_weapon.ToString());
            modelData.fashionList.Add(ToolUtil.PART_WEAPON, equips);
        }
        int len = infoData.equip_list.Count;
        // Each entry becomes a ToolVO treated as an EquipVO. Its bind, refine, jewel, luck, polish
        // and suit data are copied before it is placed in its slot.
        for (int i = 0; i < len; i++)
        {
            tempItem = infoData.equip_list[i];
            ToolVO tool = new ToolVO();
            tool = MoreUtil.equip(tempItem.id.ToString());
            tool.bind = infoData.equip_list[i].bind;
            //equip属性，因为需要区分套装
            (tool as EquipVO).intensifyLevel = infoData.equip_list[i].equipment.refine_level;
            (tool as EquipVO).jewel_list = infoData.equip_list[i].equipment.jewel_lists;
            (tool as EquipVO).specialJewel = infoData.equip_list[i].equipment.special_jewel;
            (tool as EquipVO).luckValue = infoData.equip_list[i].equipment.luck_value;
            // The entry at list position 10 passes its refine level and luck to the weapon part of
            // the model, if a weapon id was set above; this goes by list order, not by
            // tempItem.index.
            if (i == 10)
            {//武器
                EquipVO intenEquip;
                if (modelData.equipList.TryGetValue(ToolUtil.PART_WEAPON, out intenEquip))
                {
                    intenEquip.intensifyLevel = (tool as EquipVO).intensifyLevel;
                    intenEquip.luckValue = (tool as EquipVO).luckValue;
                }
            }
            SetEquipWashInfo(tool as EquipVO, infoData.equip_list[i].equipment);

            // A suit entry applies when colour, part property name and use level all match. The
            // loop does not stop at a match, so the last matching entry wins.
            if (infoData.suit_info != null)
            {
                for (int index = 0; index < infoData.suit_info.Count; index++)
                {
                    if (tool.color == infoData.suit_info[index].color &&
                        IntensifyUtil.GetPropertyNameByPart(ToolUtil.getEquipsPart(tool.id)) == ToolUtil.proType[infoData.suit_info[index].suit_type] &&
                        tool.use_lvl == infoData.suit_info[index].level)
                        (tool as EquipVO).suitInfo = infoData.suit_info[index];
                }
            }

            // tempItem.index is a 1-based slot number: index 1 fills imageArr[0], which sits at
            // btnPos row 0. The placeholder for the item's part is then hidden so the item shows
            // alone.
            imageArr[tempItem.index - 1].Value = tool;
            equipSpriteList[(tool as EquipVO).part - 1].gameObject.SetActive(false);
        }

        // Any earlier model is destroyed before a new one is built from modelData, so repeated
        // replies do not stack models.
        if (playerModel != null) playerModel.destroy();
        playerModel = new RotationPlayer(gameObject, "", modelData, null, null);
        
        // Only careers 1 to 3 get a tuned position; any other value keeps the model's default
        // location.
        switch (modelData.career)
        {
            case 1:
                playerModel.setLocation(183, -252, -250);
                break;
            case 2:
                playerModel.setLocation(177, -250, -250);
                break;
            case 3:
                playerModel.setLocation(185, -260, -250);
                break;
        }
        //显示特效
        if (intensifyRing != null)
        {
            UnityEngine.Object.Destroy(intensifyRing.gameObject);
            intensifyRing = null;
        }
        //强化特效
        string effName = "GUI_guanghuan" + modelData.allIntensifyLvl;
        // effName carries the overall refine level, e.g. level 3 loads GUI_guanghuan3. A level of
        // 0 or below shows no ring, and none is created if a child of that name already exists
        // under root.
        if (modelData.allIntensifyLvl > 0 && transform.FindChild("root/" + effName) == null)
        {
            intensifyRing = UICreate.createEffect(gameObject, UrlManager.ModelPath(effName, "effects"), 190, -260, -250, null);
        }
    }
    /// <summary>
    /// 装备洗练数据解析
    /// </summary>
    private void SetEquipWashInfo(EquipVO equip, Proto.ProtoEquip data)
    {
        // Replaces any earlier wash data. Current and single polish entries go to flat lists, and
        // each batch becomes its own list in batchWashInfo. Every entry copies attr type, colour,
        // current value, lock index and max value.
        equip.washInfo = new EquipWashInfo();
        equip.washInfo.processValue = data.base_polish.process_value;
        for (int i = 0; i < data.base_polish.cur_polish_info.equip_polish_info.Count; i++)
        {
            EquipWashGroupVO egvo = new EquipWashGroupVO();
            egvo.attribute_type = data.base_polish.cur_polish_info.equip_polish_info[i].attr_type;
            egvo.color = data.base_polish.cur_polish_info.equip_polish_info[i].color;
            egvo.currPro = data.base_polish.cur_polish_info.equip_polish_info[i].cur_value;
            egvo.index = data.base_polish.cur_polish_info.equip_polish_info[i].lock_index;
            egvo.maxPro = data.base_polish.cur_polish_info.equip_polish_info[i].max_value;
            equip.washInfo.currWashInfo.Add(egvo);
        }
        for (int i = 0; i < data.base_polish.single_polish_info.equip_polish_info.Count; i++)
        {
            EquipWashGroupVO egvo = new EquipWashGroupVO();
            egvo.attribute_type = data.base_polish.single_polish_info.equip_polish_info[i].attr_type;
            egvo.color = data.base_polish.single_polish_info.equip_polish_info[i].color;
            egvo.currPro = data.base_polish.single_polish_info.equip_polish_info[i].cur_value;
            egvo.index = data.base_polish.single_polish_info.equip_polish_info[i].lock_index;
            egvo.maxPro = data.base_polish.single_polish_info.equip_polish_info[i].max_value;
            equip.washInfo.singleWashInfo.Add(egvo);
        }
        // Group order is kept, so batchWashInfo[i] matches the reply's group i.
        for (int i = 0; i < data.base_polish.batch_polish_info.Count; i++)
        {
            List<EquipWashGroupVO> batch = new List<EquipWashGroupVO>();
            for (int j = 0; j < data.base_polish.batch_polish_info[i].equip_polish_info.Count; j++)
            {
                EquipWashGroupVO egvo = new EquipWashGroupVO();
                egvo.attribute_type = data.base_polish.batch_polish_info[i].equip_polish_info[j].attr_type;
                egvo.color = data.base_polish.batch_polish_info[i].equip_polish_info[j].color;
                egvo.currPro = data.base_polish.batch_polish_info[i].equip_polish_info[j].cur_value;
                egvo.index = data.base_polish.batch_polish_info[i].equip_polish_info[j].lock_index;
                egvo.maxPro = data.base_polish.batch_polish_info[i].equip_polish_info[j].max_value;
                batch.Add(egvo);
            }
            equip.washInfo.batchWashInfo.Add(batch);
        }
        //装备附加洗练条目
        equip.superInfo = new List<EquipWashGroupVO>();
        // Extra attributes keep the reply's current value but take their range from the refine
        // config, not from the reply.
        for (int i = 0; i < data.extras_attr.equip_polish_info.Count; i++)
        {
            EquipWashGroupVO egvo = new EquipWashGroupVO();
            egvo.attribute_type = data.extras_attr.equip_polish_info[i].attr_type;
            egvo.color = data.extras_attr.equip_polish_info[i].color;
            egvo.currPro = data.extras_attr.equip_polish_info[i].cur_value;
            egvo.index = data.extras_attr.equip_polish_info[i].lock_index;
            //从配置表拿条目读取属性属范围，这里也要，否则tips显示不正常
            List<System.Object> Limits = JsonUtil.getMiniObject(IntensifyConfig.getConfig(), "13.ex_proper_data." + egvo.attribute_type) as List<System.Object>;
            // The lookup path is built from the attribute type, e.g. type 5 reads
            // 13.ex_proper_data.5; element 0 is the minimum and element 1 the maximum. If the path
            // yields no list, minPro and maxPro keep their defaults.
            if (Limits != null)
            {
                egvo.minPro = Convert.ToInt32(Limits[0]);
                egvo.maxPro = Convert.ToInt32(Limits[1]); ;
            }
            equip.superInfo.Add(egvo);
        }
    }
}
