/*
 * Renders one member entry in a faction fight list, with a background picture chosen by side and
 * gender and name and level labels on top. setData and setHead both store their arguments before
 * checking whether the widgets exist, so either can be called before createChildren.
 * createChildren then builds the widgets and replays both calls with the stored values, so nothing
 * set early is lost.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class FactionFightUserItem : DragListCell
	{
		private UILabel nameLabel;
		private UILabel lvLabel;
		private MemberItemVO _data;
		private UIAtlasSimpleBg winbg;
		private bool _isBlue;
		private int _gender;

		public FactionFightUserItem ()
		{
		}

		
		protected override void createChildren () {
			onClick = onAllClick;

			if(winbg==null){
				winbg=UICreate.createUIAtlasSimpleBg(this.gameObject,"",100,22,198,80);
				winbg.setDepth(1);
			}

			if(nameLabel==null){
				nameLabel=UICreate.createLabel(gameObject,"label",0,0,100,30,20);
				nameLabel.depth=NGUITools.CalculateNextDepth(gameObject);;
				nameLabel.name="nameLabel";
				nameLabel.transform.localPosition=new Vector3(11,45,0);
				nameLabel.depth=2;
			}

			if(lvLabel==null){
				lvLabel=UICreate.createLabel(gameObject,"label",0,0,100,30,20);
				lvLabel.depth=NGUITools.CalculateNextDepth(gameObject);
				lvLabel.name="lvLabel";
				lvLabel.transform.localPosition=new Vector3(42,21,0);
				lvLabel.depth=2;
			}

			base.createChildren ();
			// Replays values that may have arrived before the widgets existed. A null _data makes
			// setData return at once, leaving the labels empty.
			setData (_data);
			setHead(_isBlue,_gender);

		}

		private void onAllClick(GameObject go){
		}
		
		protected override void setData (object v) {
			MemberItemVO data = v as MemberItemVO;
			
			if (data == null)
				return;

			_data=data;
			if(nameLabel==null||lvLabel==null)return;
			nameLabel.text=data.name;
			lvLabel.text=data.lv+LanUtil.getValue(100660);

			// The local player's own entry, matched by nickname, is shown in green and every other
			// entry in white.
			if(_data.name==PlayerData.getInstance().data.nickname){
				nameLabel.color=Color.green;
				lvLabel.color=Color.green;

			}else{
				nameLabel.color=Color.white;
				lvLabel.color=Color.white;
			}
		}

		public void setHead(bool isBlue,int gender){
			_isBlue=isBlue;
			_gender=gender;
			if(winbg==null)return;
			// Gender 1 or 2 picks the picture for the side, and any other gender clears the image
			// URL. The blue side puts the labels at x=85 and the red side at x=30.
			if(isBlue){
				//设置蓝色
				if(gender==1){
					winbg.Url = UrlManager.ModuleAtlasPath("factionFight", "buleman");
				}else if(gender==2){
					winbg.Url = UrlManager.ModuleAtlasPath("factionFight", "buleFemale");
				}else{
					winbg.Url = "";
				}
				nameLabel.transform.localPosition=new Vector3(85,30,0);
				lvLabel.transform.localPosition=new Vector3(85,10,0);

			}else{
				//设置红色
				if(gender==1){
					winbg.Url = UrlManager.ModuleAtlasPath("factionFight", "redman");
				}else if(gender==2){
					winbg.Url = UrlManager.ModuleAtlasPath("factionFight", "redFemale");
				}else{
					winbg.Url = "";
				}
				nameLabel.transform.localPosition=new Vector3(30,30,0);
				lvLabel.transform.localPosition=new Vector3(30,10,0);

			}
		}
		
		public void setLocation (int x, int y, int z = 0) {
			gameObject.transform.localPosition = new Vector3 (x, y, z);
		}
		
		/// <summary>
		/// Only the background is released here; the labels are left in place.
		/// </summary>
		public override void clean () {
			if(winbg!=null){
				winbg.Clean();
				winbg=null;
			}
		}
	}
}
