/*
 * A row of the login reward list, with a day label, five reward icons, a VIP-requirement label and
 * a claim button. setData fills the icons from the row's gifts and takes the VIP requirement from
 * the fifth gift. It then enables or disables the button from the login-day count and the
 * drawn-day and VIP-draw lists. Clicking sends sGetLoginGift with the row's day. Took locks the
 * button afterwards, and CanGet exposes the button state so the window can find the next claimable
 * row.
 */
using AssemblyCSharp;
using Proto;
using UnityEngine;

	public class LoginGiftListCell:DragListCell
	{
		public const int THING_NUM=5;
		private LoginGiftListVO vo;
		private UILabel lblDay;
		private UILabel lblVipType;
		private Button btnGet;
		ToolImage[] tool;
		UIEffect[] effects;
		
		/// <summary>
		/// VIP level this row requires. setData resets it to 100, then reads it from the last gift,
		/// and it is compared with the player's vipType.
		/// </summary>
		int vipType = 100;
		
		public override void clean ()
		{
			if(tool!=null)
			{
				for(int i=0;i<THING_NUM;++i)
				{
					tool[i].Clean();
					tool[i]=null;
				}
				tool=null;
			}
		}
		
		protected override void createChildren()
		{
			lblDay = UICreate.createLabel(gameObject, "", 16, 0, 100, 30, 20);
			lblDay.fontSize=25;
			lblDay.applyGradient=true;
			lblDay.gradientBottom=new Color(253.0f/255.0f,220.0f/255.0f,80.0f/255.0f);
			lblDay.effectStyle=UILabel.Effect.Outline;
			lblDay.spacingX=5;

			lblVipType = UICreate.createLabel(gameObject, "", 0, 0, 100, 30, 20);
			lblVipType.pivot=UIWidget.Pivot.Center;
			lblVipType.transform.localPosition=new Vector3(800,27,0);

			btnGet = UICreate.createButton(gameObject, LanUtil.getValue("101187"),
			                              800, -10, 155, 55, 24);
			btnGet.styleName="Button_yellow";
			btnGet.setDepth(5);
			// UIDragPanelContents on the button and the icons lets a drag that starts on them
			// still scroll the list.
			btnGet.gameObject.AddComponent<UIDragPanelContents>();
			btnGet.onClick = (GameObject go) => {
			AudioUtil.playClickBtnSound();
				AppFacade.getInstance().SendNotification("sGetLoginGift",vo.day);
			};

			int x=170;
			tool=new ToolImage[LoginGiftListCell.THING_NUM];
			effects = new UIEffect[LoginGiftListCell.THING_NUM];
			for(int i=0;i<THING_NUM;++i)
			{
				tool[i]=UICreate.create<ToolImage>(gameObject,x,0,0);
				tool[i].name=i.ToString();
				tool[i].setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
				tool[i].gameObject.AddComponent<UIDragPanelContents>();
				tool[i].setPackImageDepth(5);
				// Icons sit 90 apart with a wider gap after the fourth: x = 170, 260, 350, 440,
				// then 620.
				x+= i==3?180:90;
			}
			base.createChildren();
		}
		
		private void ActiveCollider()
		{
			bgCollider.enabled = true;
		}

		protected override void setData(object data)
		{
			vo=data as LoginGiftListVO;
			
			lblDay.text=string.Format(LanUtil.getValue(14),vo.day);


			vipType = 100;

			for (int i = 0; i < THING_NUM; ++i) 
			{
				TipsItem tips = vo.giftsData[i]; //奖励

				ToolVO vo1;
				// Ids below 4 use an icon from the toolIcon atlas with color 4. Other ids are
				// built by MoreUtil.PackVo and use cell type 12.
				if(tips.id < 4)
				{
					vo1 = new ToolVO();
					vo1.url=UrlManager.ModuleAtlasPath("toolIcon",tips.id.ToString(),"uiatlas");
					vo1.color=4;
				}
				else
				{
					vo1 = MoreUtil.PackVo(tips.id.ToString());
					tool[i].cellType=12;
				}
				vo1.type = JsonUtil.getInt(PackConfig.getConfig(),tips.id+".type");
				
				vo1.counts = tips.amount;
				vo1.bind=tips.extra_1;
				
				tool[i].Value=vo1;

				if(tips.is_special == 1)
					effects[i] = UICreate.createEffect(tool[i].gameObject, UrlManager.ModelPath("GUI_qianghua_gold", "effects/equipEffect"), 0, 0, 0, null);

				// Only the last gift's vip_type sets the requirement. The label shows vipType - 99
				// (102 → 3), in red when the player's VIP is below it and green otherwise.
				if(i == THING_NUM -1)
				{
					vipType = vo.giftsData[i].vip_type;
					string vipTxt = string.Format(LanUtil.getValue("101186"),vipType - 99);

					lblVipType.text = HtmlUtil.Color(vipTxt,PlayerData.getInstance().data.vipType < vipType ? "ff0000" : "00ff00");
				}
			}

		  if(PlayerData.getInstance().data.vipType < vipType)
			  btnGet.setText(LanUtil.getValue(101187));
			else
				btnGet.setText (LanUtil.getValue(101188));

			// Days not yet reached (loginDays < day) have their button disabled. Reached days are
			// checked against the drawn lists.
			if (!(LoginGiftDataCenter.loginDays < vo.day))
			{
				int drawDaysCount = LoginGiftDataCenter.drawDays.Count;
				for (int i = 0; i < drawDaysCount; i ++)
				{
					if (LoginGiftDataCenter.drawDays[i] == vo.day)
					{
						// A day found in both drawDays and drawVips is fully taken, so Took locks
						// the row.
						for (int j = 0; j < LoginGiftDataCenter.drawVips.Count; j++)
						{
							if (LoginGiftDataCenter.drawVips[j] == vo.day)
							{
								Took ();
								return;
							}
						}

						// Drawn without a matching drawVips entry: the button stays enabled only
						// if the player meets the VIP requirement.
						btnGet.setText(LanUtil.getValue(101188));

						if(PlayerData.getInstance().data.vipType < vipType)
						{
							btnGet.enable = false;
						}

						break;
					}
				}
			}
			else
			{
				btnGet.enable = false;
			}
		}

		/// <summary>
		/// Disables the button and clears onClick so that another click sends no further claim
		/// request. The caption depends on whether the player meets the row's VIP level.
		/// </summary>
		public void Took()
		{
			if(PlayerData.getInstance().data.vipType < vipType)
				btnGet.setText (LanUtil.getValue(101188));
			else
				btnGet.setText (LanUtil.getValue("15"));
			btnGet.enable = false;
			btnGet.onClick = null;
		}

		public bool CanGet()
		{
			return btnGet.enable;
		}

		/// <summary>
		/// Toggles only the effects created for special gifts; empty slots are skipped.
		/// </summary>
		public override void showEffect(bool show)
		{
			if(effects == null)
				return;

			for (int i = 0; i < THING_NUM; i ++) 
			{
				if(effects[i] != null)
				{
					effects[i].gameObject.SetActive(show);
				}
			}
		}
	}
