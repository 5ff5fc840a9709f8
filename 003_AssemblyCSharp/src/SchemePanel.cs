/*
 * Draws a 16-team knockout bracket with its betting controls. initUI, run from Start, builds fixed
 * pools once: 16 Cell rows, connector sprites for each round and 8 reusable bet buttons.
 * setSchemeList must run after that, because it dereferences those widgets. On each call it
 * restyles the connectors, fills the cells, restarts or replaces the countdown, and hands out bet
 * buttons, which setIcon turns into a live button or a magnifier sprite that opens match details.
 * The snapshot is kept in data so that later clicks read the same round.
 */
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class SchemePanel : MonoBehaviour
{
    Button btnScore;
    Button btnBid;
    Button btnRank;
    private List<Cell> cellList = new List<Cell>();
    private List<UISprite> bidList = new List<UISprite>();
    private UISprite head;
    private UISprite roll;
    UIAtlasSimpleBg teamFlag;
    UILabel teamName;

    /// <summary>
    /// Magnifier sprites are keyed by the string form of their position, so a pair shown at the
    /// same spot on a later refresh reuses its sprite instead of creating another.
    /// </summary>
    Dictionary<string, UISprite> searchList = new Dictionary<string, UISprite>();

    /// <summary>
    /// Connector pools per round: lineList8 holds the four line4 brackets joining cell pairs,
    /// lineList4 the highlight segments for the 4-team stage, and lineList2 and lineList1 the line5
    /// links toward the final.
    /// </summary>
    List<UISprite> lineList8 = new List<UISprite>();
    List<UIAtlasSimpleBg> lineList4 = new List<UIAtlasSimpleBg>();
    List<UIAtlasSimpleBg> lineList2 = new List<UIAtlasSimpleBg>();
    List<UIAtlasSimpleBg> lineList1 = new List<UIAtlasSimpleBg>();

    /// <summary>
    /// Positions of the four line4 brackets, left column first.
    /// </summary>
    List<Vector3> pos1 = new List<Vector3>
    {
        new Vector3(-231, 115),
        new Vector3(-231, -117),
        new Vector3(233, 115),
        new Vector3(233, -117)
    };
    /// <summary>
    /// The first four entries are the 8-team bet slots and the last two are the semi-final slots.
    /// </summary>
    List<Vector3> pos2 = new List<Vector3>
    {
        new Vector3(-205, 115),
        new Vector3(-205, -117),
        new Vector3(205, 115),
        new Vector3(205, -117),
        new Vector3(-141, 0),
        new Vector3(141, 0)
    };
    /// <summary>
    /// Filled in initUI with one bet slot per cell pair.
    /// </summary>
    List<Vector3> pos3 = new List<Vector3>();
    /// <summary>
    /// Base positions of the lineList4 highlights, which setSchemeList may lift by 61 units.
    /// </summary>
    List<Vector3> pos4 = new List<Vector3>
    {
        new Vector3(-231, 84),
        new Vector3(-231, -147),
        new Vector3(233, 84),
        new Vector3(233, -148)
    };
    Proto50101516 data;
    UILabel lblLeftTimes;
    /// <summary>
    /// Seconds left in the countdown, seeded from turns_start_tick and decremented once per second
    /// by countDown.
    /// </summary>
    int count;

    void Start()
    {
        initUI();
    }
    
    void initUI()
    {
        UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "title_race", "uiatlas"), 0, 201);
        head = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "head", "uiatlas"), 0, 2);
        head.depth = 2;
        roll = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "roll", "uiatlas"), 0, 0);
        // A top-left pivot with height 1 keeps the roll collapsed until setSchemeList stretches it
        // to 195 once a winner exists.
        roll.pivot = UIWidget.Pivot.TopLeft;
        roll.SetDimensions(197, 1);
        roll.gameObject.SetActive(false);
        // This group holds the winner flag and name and is shown through teamFlag's parent when a
        // winning team is present.
        UISprite flagBg = UICreate.createUIAtlasSimpleBg(gameObject,
            UrlManager.ModuleAtlasPath("peakVS", "glow_bg", "uiatlas"), 2, 0);
        flagBg.depth = 2;
        flagBg.gameObject.SetActive(false);


        teamFlag = UICreate.createUIAtlasSimpleBg(flagBg.gameObject, UrlManager.ModuleAtlasPath("peakVS", "team_1", "uiatlas"), 0, 0);
        teamFlag.depth = 2;
        teamName = UICreate.CreateUnderlineLabel(flagBg.gameObject, "", 0, 0, onTeamInfo, 150, 30);
        teamName.color = Color.white;
        teamName.pivot = UIWidget.Pivot.Center;
        teamName.effectStyle = UILabel.Effect.None;
        teamName.text = "";
        // The collider is sized to the label's 150x30 box so the underlined name is clickable over
        // its full width.
        teamName.GetComponent<BoxCollider>().size = new Vector3(150, 30, 0);
        teamName.transform.localPosition = new Vector3(0, -63);

        lblLeftTimes = UICreate.createNormalLabel(gameObject, "", 0, 0, 300, 30, 20);
        lblLeftTimes.pivot = UIWidget.Pivot.Center;
        lblLeftTimes.transform.localPosition = new Vector3(0, -143);
        // Pool of eight hidden bet buttons; getBidBtn hands out the first inactive one, and onBid
        // reads the two team ids from the name that setIcon gives it.
        for (int i = 0; i < 8; i++)
        {
            UISprite sprite = UICreate.createUISprite(gameObject, "chatInput", 0, 0, onBid);
            sprite.name = "btnBid" + i;
            sprite.gameObject.SetActive(false);
            sprite.depth = 3;
            sprite.SetDimensions(84, 34);
            UILabel label = UICreate.createNormalLabel(sprite.gameObject, "下 注", 0, 0, 100, 30, 20);
            label.depth = 4;
            label.pivot = UIWidget.Pivot.Center;
            label.transform.localPosition = new Vector3(0, -1, 0);
            bidList.Add(sprite);
        }


        for (int i = 0; i < 16; i++)
        {
            // Cells fill two columns of eight: i / 8 picks the column and i % 8 the row, so cell 0
            // sits at (-410, 202) and cell 9 at (412, 144).
            Cell cell = UICreate.create<Cell>(gameObject, -410 + i / 8 * 822, 202 - i % 8 * 58);
            cell.name = "cell" + i;
            cell.index = i;
            cellList.Add(cell);
            // Each even index starts a pair and gives one bet slot; cell 0 gives (-260, 173) and
            // cell 8 gives (262, 173), the x values that onStateList maps back to 16.
            if (i % 2 == 0)
            {
                pos3.Add(new Vector3(-260 + i / 8 * 522, 173 - i % 8 * 58));
            }
            // One bracket per four cells: i = 0, 4, 8 and 12 use pos1[0..3], and the right
            // column's brackets are mirrored horizontally.
            if (i % 4 == 0)
            {
                UIAtlasSimpleBg line = UICreate.createUIAtlasSimpleBg(gameObject,
                    UrlManager.ModuleAtlasPath("peakVS", "line4", "uiatlas"), (int)pos1[i / 4].x, (int)pos1[i / 4].y, 54, 122);
                line.depth = 2;
                if (i > 7)
                    line.SetLocScale(-1, 1, 1);
                lineList8.Add(line);
            }
        }
        // Four line5 links run from the semi-final area toward the centre, each flipped to point
        // inward; setSchemeList swaps their sprite names per round.
        UIAtlasSimpleBg line1 = UICreate.createUIAtlasSimpleBg(gameObject,
            UrlManager.ModuleAtlasPath("peakVS", "line5", "uiatlas"), -174, 56, 65, 123);
        line1.depth = 1;
        line1.SetLocScale(1, -1, 1);
        lineList2.Add(line1);
        line1 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "line5", "uiatlas"), -174, -58, 65, 123);
        lineList2.Add(line1);
        line1 = UICreate.createUIAtlasSimpleBg(gameObject,
            UrlManager.ModuleAtlasPath("peakVS", "line5", "uiatlas"), 174, 56, 65, 123);
        line1.depth = 1;
        line1.SetLocScale(-1, -1, 1);
        lineList2.Add(line1);
        line1 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "line5", "uiatlas"), 174, -58, 65, 123);
        line1.SetLocScale(-1, 1, 1);
        lineList2.Add(line1);

        // The two short links into the final, with the right one mirrored.
        line1 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "line5", "uiatlas"), -67, 5, 150, 24);
        lineList1.Add(line1);
        line1 = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "line5", "uiatlas"), 71, 5, 150, 24);
        line1.SetLocScale(-1, 1, 1);
        lineList1.Add(line1);

        UIAtlasSimpleBg bg;
        // The lineList4 highlights stay hidden until a 4-team entrant is found in team8; the two
        // right-hand ones are mirrored.
        for (int i = 0; i < 4; i++)
        {
            bg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "white_line2", "uiatlas"), (int)pos4[i].x, (int)pos4[i].y, 1, 1);
            bg.depth = 4;
            bg.gameObject.SetActive(false);
            lineList4.Add(bg);
            if (i > 1)
                bg.SetLocScale(-1, 1, 1);
        }

        btnScore = UICreate.createButton(gameObject, "我的战绩", -138, -202);
        btnScore.onClick = onScore;
        btnBid = UICreate.createButton(gameObject, "我的下注", 0, -202);
        btnBid.onClick = onMyBid;
        btnRank = UICreate.createButton(gameObject, "身价排行", 138, -202);
        btnRank.onClick = onRank;
    }

    public void setSchemeList(Proto50101516 data)
    {
        this.data = data;
        // team_icon is zero-based while the atlas names start at team_1, hence the +1.
        teamFlag.Url = UrlManager.ModuleAtlasPath("peakVS", "team_" + (data.win_team.team_icon+1), "uiatlas");
        teamName.text = "[u]" + data.win_team.team_name + "[-]";
        // A non-zero win_team id means the bracket has a champion: the roll and winner group are
        // shown, the head moves up and the countdown label is hidden.
        if (data.win_team.team_id != 0)
        {
            roll.height = 195;
            roll.transform.localPosition = new Vector3(-96, 73, 0);
            roll.gameObject.SetActive(true);
            teamFlag.transform.parent.gameObject.SetActive(true);
            head.transform.localPosition = new Vector3(0, 100, 0);
            lblLeftTimes.gameObject.SetActive(false);
        }
        // The previous countdown is stopped first, so repeated calls do not stack repeating
        // countDown invokes.
        CancelInvoke("countDown");
        if (data.is_fighting == 1)
            lblLeftTimes.text = "当局正在比赛中";
        else if (data.is_fighting == 2)
            lblLeftTimes.text = "比赛已结束";
        // States 1, 2 and 3 keep their status text; only other states restart the countdown.
        else if (data.is_fighting == 3)
            lblLeftTimes.text = "等待比赛结果";
        else
        {
            CancelInvoke("countDown");
            // The countdown starts at turns_start_tick seconds, and the first tick comes one
            // second later.
            count = data.turns_start_tick;
            InvokeRepeating("countDown", 1, 1);
        }

        // Before each cell is filled, is_next_turns is overwritten as a marker that Cell.setData
        // reads: -1 while team8 has no first entrant, 2 for an empty slot, and 4 when this slot
        // and the next are both empty. The checks run in that order, so later ones win. The Count
        // - 2 bound keeps the last two slots from getting 4. setIcon later reads the same mutated
        // objects.
        for (int i = 0; i < data.team16.Count; i++)
        {
            if (data.team8[0].team_id == 0)
                data.team16[i].is_next_turns = -1;
            if (data.team16[i].team_id == 0)
                data.team16[i].is_next_turns = 2;
            if (i < (data.team16.Count - 2) && data.team16[i].team_id == 0 && data.team16[i + 1].team_id == 0)
                data.team16[i].is_next_turns = 4;
            cellList[i].setData(data.team16[i]);
        }
        //没选出最强八队之前，最强八队显示淡线
        if (data.team4[0].team_id == 0 && data.team8[0].team_id != 0)
        {
            for (int i = 0; i < 4; i++)
                lineList8[i].spriteName = "line1";
        }
        //已经出了最强八队，分组显示淡线
        if (data.team4[0].team_id != 0 || data.team4[1].team_id != 0)
        {
            // Once any 4-team entrant exists, a bracket whose team4 slot is filled uses line1 and
            // an empty one uses white_line1.
            for (int i = 0; i < lineList8.Count; i++)
            {
                lineList8[i].spriteName = data.team4[i].team_id != 0 ? "line1" : "white_line1";
            }
        }
        Vector3 localScale = Vector3.one;
        for (int i = 0; i < data.team4.Count; i++)
        {
            // getIndex returns the team's slot in team8 (0..7) or -1. An odd slot flips the
            // highlight vertically and lifts it 61 units, and a slot above 3 mirrors it; for slot
            // 5, lineList4[2] moves to (233, 145) with scale (-1, -1, 1).
            int index = getIndex(data.team4[i], data.team8);
            // The scale is reset on each pass so a flip from the previous team does not carry
            // over.
            localScale.Set(1, 1, 1);
            if (index % 2 != 0 && index != -1)
            {
                localScale = new Vector3(1, -1, 1);
                lineList4[index / 2].transform.localPosition = pos4[index / 2] + new Vector3(0, 61);
            }
            if (index > 3)
                localScale.Set(-1, localScale.y, localScale.z);
            if (index != -1)
            {
                lineList4[index / 2].gameObject.SetActive(true);
                lineList4[index / 2].SetLocScale(localScale.x, localScale.y, localScale.z);
                lineList4[index / 2].SetDimensions(55, 60);
            }
            else
            {
                // When the team is not in team8, the highlight at this loop position is hidden
                // instead.
                lineList4[i].gameObject.SetActive(false);
            }
            // The lineList2 sprite follows the stage: line5 while neither of the first two team4
            // slots is filled, and line6 once a 4-team entrant exists but the final is empty.
            // After that, teams absent from team2 get white_line2 and finalists get line6.
            if (data.team4[0].team_id == 0 && data.team4[1].team_id == 0)
                lineList2[i].spriteName = "line5";
            else if ((data.team4[0].team_id != 0 || data.team4[1].team_id != 0) && data.team2[0].team_id == 0)
                lineList2[i].spriteName = "line6";
            else
            {
                index = getIndex(data.team4[i], data.team2);
                lineList2[i].spriteName = index == -1 ? "white_line2" : "line6";
            }
        }
        if (data.win_team.team_id != 0)
        {
            lineList1[0].spriteName = "white_line2";
            lineList1[1].spriteName = "white_line2";
            // The winner's position in team2 selects which final link gets line6, after both were
            // reset just above.
            int i = getIndex(data.win_team, data.team2);
            lineList1[i].spriteName = "line6";
        }
        else if (data.team2[0].team_id != 0)
        {
            lineList1[0].spriteName = "line6";
            lineList1[1].spriteName = "line6";
        }

        // All bet buttons return to the pool before the round loops claim them again.
        for (int i = 0; i < 8; i++)
            bidList[i].gameObject.SetActive(false);

        UISprite btn;
        // promot_turns is the current stage (16, 8, 4 or 2), and each stage at or below it adds
        // its slots, so earlier rounds keep their magnifiers. isOver is true for rounds already
        // passed, and showBid is false once the player has bet in that round. A button that
        // setIcon hides becomes inactive, and the next getBidBtn call can hand it out again.
        if (data.promot_turns <= 16)
        {
            for (int i = 0; i < 8; i++)
            {
                btn = getBidBtn();
                btn.gameObject.SetActive(true);
                btn.transform.localPosition = pos3[i];
                setIcon(data.team16, i, btn, data.promot_turns != 16, !isBid(data.team16));
            }
        }
        if (data.promot_turns <= 8)
        {
            for (int i = 0; i < 4; i++)
            {
                btn = getBidBtn();
                btn.gameObject.SetActive(true);
                btn.transform.localPosition = pos2[i];
                setIcon(data.team8, i, btn, data.promot_turns != 8, !isBid(data.team8));
            }
        }
        if (data.promot_turns <= 4)
        {
            for (int i = 0; i < 2; i++)
            {
                btn = getBidBtn();
                btn.gameObject.SetActive(true);
                btn.transform.localPosition = pos2[i + 4];
                setIcon(data.team4, i, btn, data.promot_turns != 4, !isBid(data.team4));
            }
        }
        // The final slot sits below the centre; with a champion it is hidden and moved, and
        // setIcon then places the magnifier at (0, -100).
        if (data.promot_turns == 2)
        {
            btn = getBidBtn();
            btn.gameObject.SetActive(true);
            btn.transform.localPosition = new Vector3(0, -85);
            if (data.win_team.team_id != 0)
            {
                btn.gameObject.SetActive(false);
                btn.transform.localPosition = new Vector3(0, -135);
            }
            setIcon(data.team2, 0, btn, data.promot_turns != 2, !isBid(data.team2));
        }
    }
    /// <summary>
    /// Returns the first inactive pooled button, or null when all eight are active.
    /// </summary>
    UISprite getBidBtn()
    {
        for (int i = 0; i < bidList.Count; i++)
        {
            if (!bidList[i].gameObject.activeSelf)
                return bidList[i];
        }
        return null;
    }


    /// <summary>
    /// True when the player has a bet on any team in the given round list.
    /// </summary>
    bool isBid(List<ProtoPromotTeam> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].is_bet == 1)
                return true;
        }
        return false;
    }

    /// <summary>
    /// list[index*2] and list[index*2+1] are the pair, and the first team's flags drive most
    /// checks. In order: a bet on either team shows the magnifier if the pair is settled
    /// (is_promot_turns 1 or is_next_turns &gt; 0), otherwise a disabled, cyan-tinted button.
    /// Without a bet, an incomplete pair or a passed round hides the button, and a settled pair
    /// shows the magnifier. Otherwise the button is enabled, named "id,id" and visible only if
    /// showBid.
    /// </summary>
    void setIcon(List<ProtoPromotTeam> list, int index, UISprite bidBtn, bool isOver, bool showBid)
    {
        if (list[index * 2].is_bet == 1 || list[index * 2 + 1].is_bet == 1)
        {
            if (list[index * 2].is_promot_turns == 1 || list[index * 2].is_next_turns > 0)
            {
                bidBtn.gameObject.SetActive(false);
                showSearch(list[index * 2].team_id + "," + list[index * 2 + 1].team_id, bidBtn.transform.localPosition);
            }
            else
            {
                bidBtn.transform.GetChild(0).GetComponent<UILabel>().text = "已下注";
                bidBtn.color = new Color(0, 1, 1);
                bidBtn.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (list[index * 2].team_id == 0 || list[index * 2 + 1].team_id == 0 || isOver)
        {
            bidBtn.gameObject.SetActive(false);
        }
        else if (list[index * 2].is_promot_turns == 1)
        {
            bidBtn.gameObject.SetActive(false);
            showSearch(list[index * 2].team_id + "," + list[index * 2 + 1].team_id, bidBtn.transform.localPosition);
        }
        else
        {
            // A button reused from a bet pair keeps its cyan tint and disabled collider, so both
            // are restored here.
            if (bidBtn.color != Color.white)
            {
                bidBtn.color = Color.white;
                bidBtn.GetComponent<BoxCollider>().enabled = true;
            }
            bidBtn.gameObject.SetActive(showBid);
            bidBtn.transform.GetChild(0).GetComponent<UILabel>().text = "下注";
            bidBtn.name = list[index * 2].team_id + "," + list[index * 2 + 1].team_id;
        }

        //战队迎战
        if (list[index * 2].team_id != 0 && list[index * 2 + 1].team_id != 0 && list[index * 2].is_next_turns > 0 && data.promot_turns < list.Count)
        {
            // A full pair whose first team already advanced, in a list longer than the current
            // stage, ends as a magnifier and overrides the branches above.
            bidBtn.gameObject.SetActive(false);
            showSearch(list[index * 2].team_id + "," + list[index * 2 + 1].team_id, bidBtn.transform.localPosition);
        }

        //冠军
        if (list == data.team2 && data.win_team.team_id != 0)
        {
            bidBtn.gameObject.SetActive(false);
            // For the final with a champion, the magnifier is moved below the centre after it is
            // created or reused.
            UISprite search = showSearch(list[index * 2].team_id + "," + list[index * 2 + 1].team_id, bidBtn.transform.localPosition);
            search.transform.localPosition = new Vector3(0, -100, 0);
        }
    }

    private UISprite showSearch(string name, Vector3 pos)
    {
        // There is one magnifier per position string; its name, and so the ids that onStateList
        // sends, is set only when it is first created.
        string key = pos.ToString();
        if (!searchList.ContainsKey(key))
        {
            UISprite ui = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "search", "uiatlas"), 0, 0, 40, 40);
            ui.depth = 2;
            ui.transform.localPosition = pos;
            ui.name = name;
            // A 57x57 collider gives the 40x40 icon a larger click area.
            ui.gameObject.AddComponent<BoxCollider>().size = new Vector3(57, 57, 0);
            UIEventListener.Get(ui.gameObject).onClick = onStateList;
            searchList[key] = ui;
        }
        return searchList[key];
    }
    private int getIndex(ProtoPromotTeam team, List<ProtoPromotTeam> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Id 0 marks an empty slot and never matches, so an empty team returns -1.
            if (list[i].team_id == team.team_id && team.team_id != 0)
                return i;
        }
        return -1;
    }

    void countDown()
    {
        // The value is shown before it is decremented: from count 1 the label shows 1, the next
        // tick shows 0 and stops the repeating invoke, and count ends at -1.
        lblLeftTimes.text = string.Format("下局比赛倒计时：[00ff00]{0}[-]", TimeTransform.getInstance().transSeconds5(count));
        if (count < 1)
            CancelInvoke();
        count--;
    }

    void onBid(GameObject g)
    {
        // Players below level 1050 get an alert and nothing is sent.
        if (PlayerData.getInstance().data.lvl<1050)
        {
            OperateAlert.getInstance().show("等级不足");
            return;
        }
        // Opens the bid menu, sends both team ids split from the "id,id" name that setIcon set,
        // then sends the current stage.
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsBid", 0, 0));
        AppFacade.getInstance().SendNotification("sPeakTeamInfo", g.name.Split(',')[0]);
        AppFacade.getInstance().SendNotification("sPeakTeamInfo", g.name.Split(',')[1]);
        AppFacade.getInstance().SendNotification("sPeakBidList", data.promot_turns);
        // setBidTurns is scheduled to send the stage once more, one second later.
        Invoke("setBidTurns", 1);
        Invoke("setBidTurns", 1);
    }

    void setBidTurns()
    {
        AppFacade.getInstance().SendNotification("sPeakBidTurns", data.promot_turns);
    }

    void onScore(GameObject g)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsRecord", 0, 0));
    }

    void onMyBid(GameObject g)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsMyBid", 0, 0));
    }
    void onRank(GameObject g)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsRank", 0, 0));
    }

    void onTeamInfo(GameObject g)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsTeamInfo", 0, 0));
        AppFacade.getInstance().SendNotification("sPeakTeamInfo", data.win_team.team_id);
    }

    void onStateList(GameObject g)
    {
        AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("peakVsState", 0, 0));
        int type = 0;
        // The round is recovered from the magnifier's x position, which matches the slot tables:
        // -260 and 262 come from pos3 (16), ±205 from pos2 (8), ±141 from pos2 (4) and 0 is the
        // final. Any other x leaves type 0.
        if (g.transform.localPosition.x == -260 || g.transform.localPosition.x == 262)
            type = 16;
        if (Math.Abs(g.transform.localPosition.x) == 205)
            type = 8;
        if (Math.Abs(g.transform.localPosition.x) == 141)
            type = 4;
        if (g.transform.localPosition.x == 0)
            type = 2;
        AppFacade.getInstance().SendNotification("sPeakCombatResult", new List<object> { type, g.name.Split(',')[0], g.name.Split(',')[1] });
    }

    /// <summary>
    /// One team row of the bracket. index must be set before Start runs, because Start uses it to
    /// place and mirror the connector: rows 8 and above sit on the right and point left, and even
    /// rows hang below. p stores the connector's base position.
    /// </summary>
    class Cell : MonoBehaviour
    {
        UILabel lblName;
        UIAtlasSimpleBg state;
        UIAtlasSimpleBg line;
        Vector3 p;
        public int index;
        public ProtoPromotTeam data;
        void Start()
        {
            UIAtlasSimpleBg bg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "baseBoard", "uiatlas"), 0, 0);
            bg.SetDimensions(200, 36);
            lblName = UICreate.createNormalLabel(gameObject, "", -75, 8, 150, 30, 22);
            lblName.name = "teamName";
            lblName.depth = 2;
            line = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS", "line3", "uiatlas"), index > 7 ? -150 : 150, index % 2 == 0 ? -17 : 17);

            line.SetLocScale(index < 8 ? 1 : -1, (index % 2 == 0 ? 1 : -1), 1);
            p = new Vector3(index > 7 ? -150 : 150, index % 2 == 0 ? -15 : 15);
        }



        public void setData(ProtoPromotTeam data)
        {
            this.data = data;
            // If setData runs before Start has built the label, it only stores the data.
            if (lblName == null) return;
            // A non-empty server prefix is joined to the team name with an underscore.
            if (data.server_prev != "")
                lblName.text = data.server_prev + "_" + data.team_name;
            else
                lblName.text = data.team_name;
            // The player's own team turns green when it is marked to advance.
            if (data.team_name == PeakVSData.teamName && data.is_next_turns == 1)
                lblName.color = Color.green;
            // Values 1 and 3 put the connector at p on top (depth 1); 3 uses the white sprite and
            // is nudged up one unit when below the row.
            if (data.is_next_turns == 1 || data.is_next_turns == 3)
            {
                line.transform.localPosition = p;
                if (data.is_next_turns == 3)
                {
                    line.spriteName = "white_line3";
                    if (p.y < 0)
                        line.transform.localPosition = p + new Vector3(0, 1);
                }
                else
                    line.spriteName = "line2";
                line.MakePixelPerfect();
                line.depth = 1;
            }
            else
            {
                // Other values use depth 0: a positive marker such as 2 or 4 gets the white
                // sprite, and zero or negative gets line2. Lower rows sit at -15, or -13 for
                // marker 4, and upper rows at 14.
                if (data.is_next_turns > 0)
                    line.spriteName = "white_line3";
                else
                    line.spriteName = "line2";
                line.MakePixelPerfect();
                line.depth = 0;
                if (p.y < 0)
                {
                    line.transform.localPosition = new Vector3(p.x, -15);
                    if (data.is_next_turns == 4)
                        line.transform.localPosition = new Vector3(p.x, -13);
                }
                else
                    line.transform.localPosition = new Vector3(p.x, 14);
            }
            // Marker -1 snaps the connector back to ±15.
            if (data.is_next_turns == -1)
            {
                if (p.y > 0)
                    line.transform.localPosition = new Vector3(p.x, 15);
                else
                    line.transform.localPosition = new Vector3(p.x, -15);
            }
            //没有顶头，填满长度
            if (line.spriteName == "line2")
            {
                // line2 connectors go to x ±149 rather than p.x (±150); all others keep p.x.
                if (line.transform.localPosition.x > 0)
                    line.transform.localPosition = new Vector3(149, line.transform.localPosition.y);
                else
                    line.transform.localPosition = new Vector3(-149, line.transform.localPosition.y);
            }
            else
            {
                line.transform.localPosition = new Vector3(p.x, line.transform.localPosition.y);
            }
        }
    }
}
