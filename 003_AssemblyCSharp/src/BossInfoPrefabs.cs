/*
 * Draws a boss health bar stacked in up to five layers. Awake creates, with fixed positions and
 * depths, any sprite or label that was not assigned in the inspector. setData splits the boss's
 * maximum HP into layers. setCurrentBlood works out which layer the current HP falls in and shows
 * that layer over the next lower one. It then sets the fill and clip window for the partial layer
 * and updates the layer count sprite and the HP text.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using AssemblyCSharp;

public class BossInfoPrefabs : MonoBehaviour
{
    public UISprite backGround;
    public UISprite bar0;
    public UISprite bar;
    public UILabel bossName;
    public UILabel bossLvl;
    public UILabel bossblood;
    public UISprite xSprite;
    public UISprite numSprite;
    private List<UISprite> spriteList;
    UIPanel panel;
    void Awake()
    {
        if (backGround == null)
        {
            backGround = UICreate.createUISprite(gameObject, "bossImage", 8, -3.2f);
            backGround.name = "backGround";
        }
        if (bar == null)
        {
            //有掉血效果的血条right
            bar0 = UICreate.createUISprite(gameObject, "lifebar2", 62, -7);
            bar0.fillDirection = UISprite.FillDirection.Horizontal;
            bar0.SetDimensions(290, 26);
            // bar0 gets its own panel at depth -2 so it draws beneath the clipped top layer.
            bar0.gameObject.AddComponent<UIPanel>().depth = -2;

            //left
            bar = UICreate.createUISprite(gameObject, "lifebar1", 62, -7);
            bar.fillDirection = UISprite.FillDirection.Horizontal;
            bar.SetDimensions(290, 26);

            //添加面板并设置
            panel = bar.gameObject.AddComponent<UIPanel>();
            //裁剪模式
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            //裁剪范围
            panel.baseClipRegion = new Vector4(-290, 0, 290, 30);
        }
        if (bossName == null)
        {
            bossName = UICreate.createLabel(gameObject, "", -79, 20, 100, 30, 20);
            //描边
            bossName.effectStyle = UILabel.Effect.Outline;
            bossName.effectDistance = new Vector2(0.8f, 0.8f);
            bossName.depth = 2;
            bossName.name = "bossName";
        }
        if (bossLvl == null)
        {
            bossLvl = UICreate.createLabel(gameObject, "", 75, 20, 100, 30, 20);
            //描边
            bossLvl.effectStyle = UILabel.Effect.Outline;
            bossLvl.effectDistance = new Vector2(0.8f, 0.8f);
            bossLvl.depth = 0;
            bossLvl.name = "bossLvl";
        }
        if (bossblood == null)
        {
            bossblood = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
            bossblood.pivot = UIWidget.Pivot.Center;
            //描边
            bossblood.effectStyle = UILabel.Effect.Outline;
            bossblood.effectDistance = new Vector2(0.8f, 0.8f);
            bossblood.depth = 0;
            bossblood.name = "bossBlood";
            bossblood.transform.localPosition = new Vector3(32, -8);
        }
        if (xSprite == null)
        {
            xSprite = UICreate.createUISprite(gameObject, "lifebarX", 142, -7);
            xSprite.SetDimensions(15, 18);
            xSprite.depth = 0;
            xSprite.name = "xSprite";
        }
        if (numSprite == null)
        {
            numSprite = UICreate.createUISprite(gameObject, "lifeBarNum1", 157, -6);
            numSprite.depth = 0;
            numSprite.name = "numSprite";
        }
    }
    int currentBossMaxBlood = 0;

    public void setData(AnData data)
    {
        this.data = data;
        bossName.text = data.nickname;
        bossLvl.text = "LV:" + data.lvl;
        currentBossMaxBlood = data.maxHp;

        //标准血量
        const int BasicBlood = 50000;
        const int MaxLvl = 5;
        // Layers are built from a 50000 base and capped at 5. For example, 300000 HP exceeds
        // 200000, giving 5 layers of 60000. 120000 HP gives ceil(2.4) = 3 layers of 40000. 40000
        // HP gives 1 layer of 40000.
        if (currentBossMaxBlood > BasicBlood * (MaxLvl - 1))
        {
            currentBloodLvl = MaxLvl;
            currentBloodEach = currentBossMaxBlood / MaxLvl;
        }
        else if (currentBossMaxBlood <= BasicBlood)
        {
            currentBloodLvl = 1;
            currentBloodEach = currentBossMaxBlood;
        }
        else
        {
            currentBloodLvl = (int)Math.Ceiling(currentBossMaxBlood / (float)BasicBlood);
            currentBloodEach = currentBossMaxBlood / currentBloodLvl;
        }
        bossblood.text = currentBossMaxBlood + " /" + currentBossMaxBlood;

        //初始血量
        float blood = data.hp;
        // Zero HP hides the top layer and shows layer count 0. Otherwise the count set here is
        // overwritten straight away by setCurrentBlood's clamped value.
        if (blood == 0)
        {
            numSprite.spriteName = "lifeBarNum0";
            bossblood.text = 0 + " /" + currentBossMaxBlood;
            bar.gameObject.SetActive(false);
        }
        else
        {
            numSprite.spriteName = "lifeBarNum" + (int)Math.Ceiling(blood / currentBloodEach);
            setCurrentBlood(data.hp);
        }       
    }
    int currentBloodLvl = 1;
    int currentBloodEach = 0;
    AnData data = new AnData();
    float targetValue = 0;

    //更新血量
    public void setCurrentBlood(int blood)
    {
        // Needs setData to have run first so the layer size is set. Example with 40000 per layer
        // and 95000 HP: index ceil(2.375) = 3, bar shows lifebar3 over lifebar2, and fill is
        // (95000 - 80000) / 40000 = 0.375.
        if (blood <= 0)
        {
            blood = 0;
            bar.gameObject.SetActive(false);
            numSprite.spriteName = "lifeBarNum0";
            bossblood.text = 0 + " /" + currentBossMaxBlood;
        }
        else
        {
            if (bar.gameObject.activeSelf == false)
            {
                bar.gameObject.SetActive(true);
            }
            bossblood.text = blood + " /" + currentBossMaxBlood;
            int index = (int)Math.Ceiling(blood / (float)currentBloodEach);
            // Clamped to 1..5 because integer division can make the layer size slightly too small.
            // For example, 300001 over 5 layers gives 60000 each, and ceil(300001 / 60000) = 6.
            index = Math.Max(index, 1);
            index = Math.Min(index, 5);
            numSprite.spriteName = "lifeBarNum" + index;

            bar.spriteName = "lifebar" + index;
            // bar0 shows the next lower layer beneath the partial one. On the last layer there is
            // nothing beneath, so it is hidden.
            bar0.gameObject.SetActive(index != 1);
            bar0.spriteName = "lifebar" + (index - 1);

            // Each case takes the fraction of the current layer above the full layers below it.
            // The clip window is then moved left by (1 - fill) * 290: a fill of 0.375 puts it at
            // -181.25.
            switch (index)
            {
                case 1:
                    bar.fillAmount = blood / (float)currentBloodEach;
                    break;
                case 2:
                    targetValue = (blood - currentBloodEach) / (float)currentBloodEach;
                    bar.fillAmount = targetValue;
                    break;
                case 3:
                    targetValue = (blood - currentBloodEach * 2) / (float)currentBloodEach;
                    bar.fillAmount = targetValue;
                    break;
                case 4:
                    targetValue = (blood - currentBloodEach * 3) / (float)currentBloodEach;
                    bar.fillAmount = targetValue;
                    break;
                case 5:
                    targetValue = (blood - currentBloodEach * 4) / (float)currentBloodEach;
                    bar.fillAmount = targetValue;
                    break;
            }

            //设置二次滑动之后的滑动裁剪区域
            //裁剪宽度（0-290）
            panel.baseClipRegion = new Vector4((bar.fillAmount - 1) * 290, 0, 290, 30);

            // When the bar's max is zero or the selected target is another thing, the head panel
            // is told to show the selected thing's data, if it still exists.
            if (currentBossMaxBlood == 0 || FightConfig.selectedId != data.roleId)
            {
                if (FightConfig.selectedId != 0 && ThingUtil.getThingById(FightConfig.selectedId) != null)
                    AppFacade.getInstance().SendNotification("showNpcHead", ThingUtil.getThingById(FightConfig.selectedId).data);
            }
        }
    }
}
