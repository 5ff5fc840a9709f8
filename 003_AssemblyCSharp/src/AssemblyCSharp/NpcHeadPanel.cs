/*
 * Builds and updates a clickable head panel that shows a target's portrait, level, bracketed name,
 * health percentage and a bar prefab. The constructor creates every widget under one content
 * object, and refreshData then fills them from ThingData, keeping the last accepted record in
 * _data for the click handler. Clicking the portrait opens a player menu, but only for user-kind
 * targets outside certain instances. Visibility is tied to npcInfo.thingId: the panel only shows
 * while ThingUtil can still resolve that id.
 */
namespace AssemblyCSharp
{
	using Ionic.Zlib;
	using UnityEngine;

	public class NpcHeadPanel
	{
		// 座標
		private int px = 0;
		private int py = 0;
		private int pz = 0;


		public GameObject content;
		private Image headImage;
		private UISprite headBg;
		private UILabel lvLabel;
		private UILabel nameLabel;
		private UILabel bloodLabel;
        private PlayerInfoPrefab npcInfo;
		private ThingData _data;

        /// <summary>
        /// When onImageClick is null, the portrait falls back to onHeadImageClick; the trailing
        /// refreshData(null) call returns at once, so all labels start empty.
        /// </summary>
        public NpcHeadPanel(GameObject parent, UIEventListener.VoidDelegate onImageClick = null)
		{
			content = UICreate.createGameObject( parent, 0, 0, 0 );
			content.name = "npcHeadPanel";
            content.gameObject.transform.localScale = new Vector3 (1, 1, 1);

            if ( npcInfo == null )
            {
                npcInfo = UICreate.create<PlayerInfoPrefab>( content, 0, 0, 0 );
                npcInfo.gameObject.name = "npcInfo";
                npcInfo.transform.localPosition = new Vector3 (70, -58.5f, 0.2f);
                npcInfo.SetMaxWidth ( 70, 75 );
            }	


			if ( headImage == null )
			{
				headImage = UICreate.createImage( content, "", 32, -57, 67, 67);
				headImage.setLocation(32, -57, 0);
				headImage.setDepth(1);
				headImage.onClick = (onImageClick == null) ? new UIEventListener.VoidDelegate (onHeadImageClick) : onImageClick;
				headImage.enable = true;
			}

			if ( headBg == null )
			{
				headBg = UICreate.createUISprite( content, "headBg", 30, -57 );
				headBg.depth = -2;
				headBg.SetDimensions(68, 68);
				headBg.name = "headBg";
			}

			if ( lvLabel == null )
			{
				lvLabel = UICreate.createLabel( content, "label", 0, 0, 100, 30, 20 );
				// Each label takes the next free depth under content, so labels created later draw
				// above earlier ones and above the portrait and background.
				lvLabel.depth = NGUITools.CalculateNextDepth( content );
				lvLabel.name = "lvLabel";
				lvLabel.fontSize = 18;
				lvLabel.pivot = UIWidget.Pivot.Right;
				lvLabel.transform.localPosition = new Vector3 (65, -40, -1);
				lvLabel.text = "";
				
			}

			if ( nameLabel == null )
			{
				nameLabel = UICreate.createLabel( content, "label", 0, 0, 100, 30, 20 );
				nameLabel.depth = NGUITools.CalculateNextDepth( content );
				nameLabel.name = "nameLabel";
				nameLabel.fontSize = 18;
				nameLabel.transform.localPosition = new Vector3 (90, -40, -1);
				nameLabel.text = "";
				
			}
			
			if ( bloodLabel == null )
			{
				bloodLabel = UICreate.createLabel( content, "label", 0, 0, 100, 30, 20 );
				bloodLabel.depth = NGUITools.CalculateNextDepth( content );
				bloodLabel.name = "bloodLabel";
				bloodLabel.fontSize = 16;
				bloodLabel.transform.localPosition = new Vector3 (82, -59, -1);
				bloodLabel.text = "";
				
			}

			refreshData( null );
		}

        void onHeadImageClick (GameObject go)
		{
			// The menu opens only for user-kind targets, and not in the welkin instance or the
			// newbie instance; the cast to AnData supplies the level.
			if ( _data.kind == AnKind.USER && !FuBenUtil.isTowardsWelkin ()&& !FuBenUtil.isNewBieFuBen(0))
			{
				MenuListVO vo = new MenuListVO();
				vo.roleID = _data.roleId;
				vo.roleName = _data.nickname;
				vo.roleLevel = (_data as AnData).lvl;
				// In peak promotion or elimination matches the menu uses the peak variant with
				// type 1 and sits lower (y 105 instead of 176).
				bool isPK = FuBenUtil.isPeakPromot() || FuBenUtil.isPeakEliminate() ;
				if(isPK)
				{
					vo.type = 1;
					MenuPopUpList.getInstance().showWindow(MenuPopUpList.T_PEAK_VS_DEFAULT,vo);
					MenuPopUpList.getInstance().gameObject.transform.localPosition = new Vector3 (-136, 105, 0);
				}
				else
				{
					MenuPopUpList.getInstance().showWindow(MenuPopUpList.T_DEFAULT,vo);
					MenuPopUpList.getInstance().gameObject.transform.localPosition = new Vector3 (-136, 176, 0);
				}
			}
		}



        public void refreshData( ThingData data )
		{
			// Null data, a record without a nickname and ScData records are ignored, so the panel
			// keeps its previous contents.
			if ( data == null || data.nickname == null || data is ScData)
			{
				return;
			}

			// _data is stored before the headSrc check, so a non-user record without headSrc still
			// becomes the click target even though nothing is redrawn.
			_data = data;

			if ( _data is UsData )
			{
				headImage.Url = UrlManager.GetImagesPath("icon/headIcon/u" + (data as UsData).career + "_s.png");
				lvLabel.text = PlayerInfoUtil.ChangeLvl((_data as UsData).lvl);
				headImage.setSize(76, 76);
				headImage.setLocation(29, -60, 0);
			}
			else
			{
				if(data.headSrc == null)
					return;
				headImage.Url = UrlManager.GetImagesPath("icon/headIcon/" + data.headSrc+".png");
				headImage.setSize(66, 66);
			}

			nameLabel.text = LanUtil.StringProfile(new string[] { "[", data.nickname.ToString (), "]" });

			if ( data is AnData )
			{
				lvLabel.text = PlayerInfoUtil.ChangeLvl((_data as AnData).lvl);
				
				// The name label starts 2 units right of the level label's right-pivot edge at x
				// 65, so a wider level text pushes the name right.
				nameLabel.transform.localPosition = new Vector3 (65 + lvLabel.localSize.x + 2, -40);
				// Percent is truncated and clamped to 1..100, so a living target never reads 0%:
				// hp 3 of maxHp 1000 gives 0.3, truncated to 0, clamped to 1; only hp exactly 0
				// prints "0%".
				int hp = (int)((float)(data as AnData).hp / (data as AnData).maxHp * 100);
				hp = hp < 1 ? 1 : hp;
				hp = hp > 100 ? 100 : hp;
				bloodLabel.text = ((data as AnData).hp == 0 ? "0" : hp.ToString ()) + "%";

				npcInfo.setValue((data as AnData).hp, (data as AnData).maxHp);
				npcInfo.SetEnergy (100, 100);

				// The bar prefab is force-refreshed only when the tracked id changes, so repeated
				// refreshes for the same target skip that work.
				if(npcInfo.thingId != data.roleId )
				{
					npcInfo.thingId = data.roleId;
					npcInfo.forceUpdate ();
				}
			}

            // A user record at level 0 clears the tracked id and hides the panel, since setVisible
            // then finds no thing for id 0.
            if((_data is UsData && (_data as UsData).lvl == 0)){
                npcInfo.thingId = 0;
                showEverything(false);
            }

            
		}

		public void setLocation( int x, int y, int z = 0 )
		{
			px = x;
			py = y;
			pz = z;
			content.gameObject.transform.localPosition = new Vector3( x, y, z );
		}

		/// <summary>
		/// The panel is activated only when asked to show and the tracked id still resolves to a
		/// live thing; hiding always works.
		/// </summary>
		public void setVisible( bool isVisible )
		{
			if( content )
				content.gameObject.SetActive( isVisible && ThingUtil.getThingById( npcInfo.thingId ) != null );
		}

		public void setHpData( AnData data )
		{
			// Same 1..100 clamp as refreshData but without the zero case, so hp 0 shows "1%" here.
			int hp = (int)((float)data.hp / data.maxHp * 100);
			hp = hp < 1 ? 1 : hp;
			hp = hp > 100 ? 100 : hp;
			bloodLabel.text = hp.ToString () + "%";

			npcInfo.setValue(data.hp, data.maxHp);
		}

		/**
		 * 情報すべてを表示、非表示に設定する
		 */
		public void showEverything (bool isShow)
		{
			//ピクシー水晶神殿では表示しない
			if ( MapConfig.currSceneId == "60400" )
			{
				return;
			}
			
			//空岛副本、活动副本
			if ( (FuBenUtil.isInArea && isShow) )
			{
				return;
			}
			
			setVisible ( isShow );
		}
	}

}
