/*
 * Draws one member slot in a dungeon team panel and turns clicks on its button into team
 * notifications. The cell's atlas loads asynchronously, so data passed to setData before initUI
 * has built the widgets is kept in objData and replayed at the end of initUI. setData renders
 * either an empty slot or a member, and the text it puts on the button is what onClick later
 * matches to choose an action. ChangeBtnColor and Count run a recruit countdown on that same
 * button text.
 */
using System;
using UnityEngine;
using Proto;

namespace AssemblyCSharp
{
	public class FuBenTeamCell : ListCell
	{
        private UILabel lblName;            /** 昵称*/
        private UILabel lblLvl;             /** 等级*/
        private UILabel lblBattle;          /** 战斗力*/
        private UILabel lblTime;            /** 今日次数*/
        private UISprite state;
        private UISprite bg;
        private UISprite teamLog;           /** 标记队长*/
        private UISprite onlineLog;
		private Button my_button;
		private bool isSetValue = false;
		private object objData;
		
        private UIAtlas atlas;

        private TeamMemVo myData;
    


        protected override void createChildren()
        {
            LoadManager.getInstance().LoadModuleResource(UrlManager.ModuleAtlasPath("fubenTeam", "", "uiatlas").Replace("?", ""), initUI, null, null, null, 2);
        }

        private void initUI(LoadParam param)
        {
            atlas = param.uiatlas;

            bg = UICreate.createUISprite(this.gameObject, "team_member_bg", 0, 0, null, atlas);
            bg.name = "bg";

            lblName = UICreate.createLabel(this.gameObject, "", -77, 164);
            lblName.name = "lblName";
            lblName.pivot = UIWidget.Pivot.Center;
            lblName.transform.localPosition = new Vector3(0, 164, 0);

     
            lblLvl = UICreate.createLabel(this.gameObject, "", -77, -132);
            lblLvl.name = "lblLvl";
            lblLvl.pivot = UIWidget.Pivot.Center;
            lblLvl.transform.localPosition = new Vector3(0,-132,0);
            lblTime = UICreate.createLabel(this.gameObject, "", -77, -108);
            lblTime.name = "lblTime";
            lblTime.pivot = UIWidget.Pivot.Center;
            lblTime.transform.localPosition = new Vector3(0, -108, 0);
            lblBattle = UICreate.createLabel(this.gameObject, "", -77, -84);
            lblBattle.name = "lblBattle";
            lblBattle.pivot = UIWidget.Pivot.Center;
            lblBattle.transform.localPosition = new Vector3(0, -84, 0);

            //积分副本没有打次数
            if (FuBenTeamWindow.selectedId <= 28140 && FuBenTeamWindow.selectedId >= 28110)
            {
                // Inside the inclusive 28110 to 28140 id range the count label is hidden and
                // lblBattle moves up to -106, near the count label's -108 slot.
                lblTime.gameObject.SetActive(false);
                lblBattle.transform.localPosition = new Vector3(0, -106, 0);
            }
            //状态
            state = UICreate.createUISprite(this.gameObject, "prepare1", 0, 0, null, atlas);
            state.name = "state";


            teamLog = UICreate.createUISprite(this.gameObject, "team_icon",47, 160, null, atlas);
            teamLog.name = "teamLog";

            onlineLog = UICreate.createUISprite(this.gameObject, "huasheng2", 47, 160);
            onlineLog.name = "onlineLog";
            my_button = UICreate.createButton(this.gameObject, LanUtil.getValue("102604"), 0, 0, 119, 52, 24);
            my_button.transform.localPosition = new Vector3(0, -180, -1);
            my_button.name = "button";
            my_button.setDepth(3);
		
            my_button.onClick = onClick;

			// Replays data that setData buffered while the atlas was still loading.
			if(isSetValue)setData(objData);
		}
    
		protected override void setData (object obj)
		{
            // bg is the first widget initUI creates, so a null bg means the cell is not built yet.
            if (bg == null)
            {
                objData = obj;
                isSetValue = true;
            }
            else
            {
                // Reads the base cell's data rather than obj; a null result is drawn as an empty
                // slot.
                TeamMemVo myVo = data as TeamMemVo;
                myData = myVo;
                //占位
                if (myVo == null)
                {
                    bg.spriteName = "team_member_bg";
                    state.gameObject.SetActive(false);
                    my_button.setText(LanUtil.getValue("102605"));
                
                    if (AIFuBenData.getInstance().fubenID != "")
                    {
                        my_button.setText(LanUtil.getValue("102606"));
                    }
                

                    // Checked last, so for ids 28110 to 28140 this text replaces both earlier
                    // ones.
                    if (FuBenTeamWindow.selectedId <= 28140 && FuBenTeamWindow.selectedId >= 28110)
                    {
                        my_button.setText("招募队友");
                    }
                    // Only the team leader sees the button on an empty slot.
                    my_button.gameObject.SetActive(PlayerData.getInstance().data.teamVo.isLeager);
                    lblName.text = "";
                    lblLvl.text = "";
                    lblTime.text = "";
                    lblBattle.text = "";
                    onlineLog.gameObject.SetActive(false);
                    teamLog.gameObject.SetActive(false);
                }
                else
                {
                    // The ready-state sprite shows only for non-leaders whose onLine is not 3;
                    // onLine 3 shows onlineLog instead.
                    state.gameObject.SetActive(!myVo.isLeader && myVo.onLine != 3);
                    teamLog.gameObject.SetActive(myVo.isLeader);
				
                    onlineLog.gameObject.SetActive(myVo.onLine == 3);
                    bg.spriteName = "role_" + myVo.career;
                    my_button.gameObject.SetActive(true);
                    lblName.text = myVo.name;
                    // Places onlineLog just after the name: x is -37 plus the printed name width.
                    onlineLog.transform.localPosition = new Vector3(-37 + lblName.printedSize.x, 164, 0);

                    String level;
                    // Splits lv into thousands and remainder: lv 2015 gives "2" + the 110308 text
                    // + "15", while lv 85 gives just "85".
                    int back = myVo.lv / 1000;
                    int rear = myVo.lv % 1000;
                    if (back == 0)
                    {
                        level = rear + "";
                    }
                    else
                    {
                        level = back + LanUtil.getValue(110308) + rear;
                    }
				
                    lblLvl.text = LanUtil.getValue("102601") + ":" + level;
				
                    lblBattle.text = LanUtil.getValue("102607") + myVo.fighting;
                    //与本人无关的都显示这些操作
                    if (PlayerData.getInstance().data.teamVo.isLeager)
                    {
                        //是队长，踢人
                        if (myVo.id == PlayerData.getInstance().data.roleId)
                            my_button.setText(LanUtil.getValue("102604"));
                        else
                            my_button.setText(LanUtil.getValue("102608"));

                    }
                    else
                    {
                        // Non-leaders get no button on member slots, undoing the SetActive(true)
                        // above.
                        my_button.gameObject.SetActive(false);
                    }
                }
            }
		}
    
	


		public void updateState(bool s)
		{
			// state is null until initUI runs; calls made before then are dropped.
			if (state == null)
				return;
			if(s)
				state.spriteName = "prepare2";
			else
				state.spriteName = "prepare1";		
		}
		
		
		public void setLeftTimes(ProtoFBUseTimes data)
		{
			
			if (lblTime != null)
                lblTime.text = string.Format(LanUtil.getValue("102609"), data.use_times, 1);
			
			if (lblTime == null) return;
			// Visible when AIFuBenData's fubenID is empty or use_times is 0, except in the 28110
			// to 28140 range below.
			lblTime.gameObject.SetActive((AIFuBenData.getInstance().fubenID == "" || data.use_times == 0));

            if (FuBenTeamWindow.selectedId <= 28140 && FuBenTeamWindow.selectedId >= 28110)
            {
                lblTime.gameObject.SetActive(false);
            }
		}
			

		private void onClick(GameObject g)
		{
            // The action is chosen by the button's current text: 102604, set on the leader's own
            // row, sends "sFubenDissolve"; the empty-slot texts open a menu or start recruiting;
            // any other text, such as the 102608 set on other members' rows for a leader, sends
            // "sTeamOut" with this row's member id.
            if (my_button.getText() == LanUtil.getValue("102604"))
            {
                AppFacade.getInstance().SendNotification("sFubenDissolve");
            }
            else if (my_button.getText() == LanUtil.getValue("102605"))//占位
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenRecruitAvatar"));
            }
            else if (my_button.getText() == LanUtil.getValue("102606"))//招募
            {
                AppFacade.getInstance().SendNotification("menuOpen", new ModuleParam("fuBenRecruit"));
            }
            else if (my_button.getText() == "招募队友")
            {
                AppFacade.getInstance().SendNotification("sFubenRecruitAll");
                FubenTeamUtil.Instance.CountDown();
            }
            else
                AppFacade.getInstance().SendNotification("sTeamOut", (data as TeamMemVo).id);
				
		}

        void OnDestroy()
        {
            // Frees the atlas texture loaded in createChildren when the cell is destroyed.
            Resources.UnloadAsset(atlas.texture);
        }
	

		public void ChangeBtnColor(int time)
		{
			// Values of -2 or less are ignored, and a button whose text does not begin with 招募 is
			// just re-enabled. For example, ChangeBtnColor(5) on a 招募队友 button disables it and
			// shows 招募 with a red 5; that text still starts with 招募, so later calls keep counting,
			// and ChangeBtnColor(-1) lets Count restore it.
			if (time <= -2)
				return;
            if (my_button == null)
                return;
            if (!my_button.getText().Substring(0, 2).Equals("招募"))
            {
                my_button.enable = true;
                return;
            }
            my_button.enable = false;
            Count(time);
		}
        /// <summary>
        /// Non-negative time shows the countdown; a negative time re-enables the button and
        /// restores 请离队伍 for a member slot or 招募队友 for an empty one, judged by myData from the last
        /// setData.
        /// </summary>
        void Count(int time)
        {
            if (time >= 0)
            {
                my_button.setText(string.Format("招募([ff0000]{0}[-])", time));
            }
            else
            {
                my_button.enable = true;
                if(myData!=null)
                {
                    my_button.setText("请离队伍");
                }
                else
                {
                    my_button.setText("招募队友");
                }
            }
        }
        void Finish()
        {
            // Resets the button collider to the 119 by 52 size the button was created with.
            my_button.setColliderSize(119, 52);
        }
	}
}
