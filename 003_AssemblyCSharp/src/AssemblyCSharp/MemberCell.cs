/*
 * Shows one fighter's portrait card in the peak match head bar: the name, health and mana as fill
 * bars and whole-number percentages, and a clickable portrait. The first setData builds the
 * widgets from the team-member record. After that, a once-a-second timer re-reads the live player
 * object for the same role id to refresh the bars and percentages. Clicking the portrait may start
 * an attack move on an enemy and may open a context menu.
 */
using System;
using UnityEngine;
using AssemblyCSharp;
using Proto;

namespace AssemblyCSharp
{
	class MemberCell : MonoBehaviour
	{
		UILabel lblName;
		UILabel lblHp;
		UILabel lblMp;
		
		UISprite head;
		
		UIAtlasSimpleBg hpBar;
		UIAtlasSimpleBg mpBar;
		
		ProtoTravelTeamer data;
		
		/// <summary>
		/// Tint for the name label. It is copied only when the widgets are first built, so it must
		/// be set before the first setData; red also marks the card as an opponent in click
		/// handling.
		/// </summary>
		public Color color;
		
		int sceneId;
		
		public void setData(ProtoTravelTeamer data)
		{
			gameObject.SetActive(true);
			this.data = data;
			
			// Widgets are built only once. Later calls just replace the stored record, and the
			// timer keeps the display current.
			if(!isCreate)
				initUI();
		}
		
		bool isCreate = false;
		
		void initUI()
		{
			isCreate = true;
			
			UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS2", "head_info", "uiatlas"), 0, 0);
			head = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS2", "career_" + data.role_career, "uiatlas"), -39, 2);
			head.depth = -1;
			
			hpBar = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS2", "hp", "uiatlas"), 0, 0, 76, 14);
			hpBar.pivot = UIWidget.Pivot.Left;
			hpBar.transform.localPosition = new Vector3(-4,3	);
			hpBar.type = UISprite.Type.Filled;
			hpBar.fillDirection = UISprite.FillDirection.Horizontal;
			hpBar.depth = 1;
			hpBar.fillAmount = (float)data.left_blood / data.total_blood;
			
			mpBar = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("peakVS2", "mp", "uiatlas"), 0, 0, 78, 14);
			mpBar.pivot = UIWidget.Pivot.Left;
			mpBar.transform.localPosition = new Vector3(-8, -13);
			mpBar.type = UISprite.Type.Filled;
			mpBar.fillDirection = UISprite.FillDirection.Horizontal;
			mpBar.depth = 1;
			mpBar.fillAmount = (float)data.left_magic / data.total_magic;
			
			lblName = UICreate.createNormalLabel (gameObject, data.role_name, -2, 26, 150, 20, 18);
			lblName.color = color;
			
			// The percent uses integer division and truncates: 450 left of 1000 gives 45000 / 1000
			// = 45, shown as "45%".
			lblHp = UICreate.createNormalLabel (gameObject, data.left_blood * 100 / data.total_blood + "%", 23, 7, 100, 20, 17);
			lblHp.depth = 2;
			
			lblMp = UICreate.createNormalLabel (gameObject, data.left_magic * 100 / data.total_magic + "%", 24, -6, 100, 20, 17);
			lblMp.depth = 2;
			
			head.gameObject.AddComponent<BoxCollider>().size = new Vector3(75, 75, 1);
			UIEventListener.Get(head.gameObject).onClick = onSelect;
			
			// Calls the lowercase update method by name every second, starting after one second.
			// It returns quietly while no player object is found for the role id.
			InvokeRepeating("update", 1, 1);
		}
		
		void onSelect(GameObject g)
		{
			UserPlayer player = ThingUtil.getThingById(data.role_id) as UserPlayer;
			
			// Clicking the card of the local player does nothing.
			if (player == GlobalVar.player) return;
			
			if (player != null && color == Color.red)
			{
				FightConfig.selectedId = data.role_id;
				GlobalVar.player.moveToObject(player, RolePlayer.FIGHT);
			}
			
			//点击后弹窗
			sceneId = PlayerData.getInstance().data.sceneId;
			// In the two listed scenes the menu opens whether or not the player object was found,
			// and it is placed relative to this card's position.
			if (sceneId == 70201 || sceneId == 70101)
			{
				//判断是否有弹窗
				MenuListVO vo = new MenuListVO();
				vo.roleID = data.role_id;
				vo.type = 1;
				vo.roleLevel = 3;
				MenuPopUpList.getInstance().showWindow(MenuPopUpList.T_PEAK_VS_DEFAULT, vo);
				MenuPopUpList.getInstance().gameObject.transform.localPosition = transform.localPosition+new Vector3(20,102);
			}
		}
		
		void update()
		{
			UserPlayer player = ThingUtil.getThingById(data.role_id) as UserPlayer;
			if(player == null)
				return;
			hpBar.fillAmount = (float)player.usData.hp / player.usData.maxHp;
			mpBar.fillAmount = (float)player.usData.mp / player.usData.maxMp;
			
			lblHp.text = player.usData.hp * 100 / player.usData.maxHp + "%";
			lblMp.text = player.usData.mp * 100 / player.usData.maxMp + "%";
		}
	}
}
