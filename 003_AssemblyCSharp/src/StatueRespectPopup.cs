/*
 * Shows the statue respect prompt for a faction leader. CallShowStatu stores the server message
 * and spawns the leader's statue as an NPC with the fixed role id 10000001. ShowRespectWindow
 * creates the popup once; its Start plays a drama and then builds labels, yes and no buttons and a
 * scaled copy of the statue model under the NPC talk popup. Clicking yes sends rRespectStatu, and
 * either button removes the popup and reopens NPC talk.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using AssemblyCSharp;
public class StatueRespectPopup : MonoBehaviour {
	public static StatueRespectPopup instance = null;
	private UILabel text1 = null;
	private UILabel text2 = null;
	private Button confirmBnt = null;
	private Button cancelBnt = null;
	private static Proto80401402 data = null;
	void Start(){
		// Nothing is shown when no leader message was stored.
		if(data == null)return;
		DramaPopup.play("0-1");
		DramaPopup.instance.onPlayEnd = initUI;
	}
	private void initUI(GameObject go){
		gameObject.AddComponent<UIPanel>().depth = 200;
		// Places the panel near the bottom edge: with a screen height of 640, y is (-640+140)/2+35
		// = -215.
		transform.localPosition = new Vector3(0,(-AssemblyCSharp.GlobalVar.fullScreenHeight+140)/2+35,0);
		text1 = UICreate.createLabel(gameObject,"",-165,20,100,30,20);
		text1.color = new Color(1,1,0,1);
		text2 = UICreate.createLabel(gameObject,"",-165,-10,100,30,20);
		confirmBnt = UICreate.createButton(gameObject,LanUtil.getValue(110281),-103,-70,100,50,24);
		confirmBnt.onClick = OnButtonClick;
		confirmBnt.name = "yes";
		confirmBnt.FontSize = 22;
		cancelBnt = UICreate.createButton(gameObject,LanUtil.getValue(110282),60,-70,100,50,24);
		cancelBnt.onClick = OnButtonClick;
		cancelBnt.name = "no";
		cancelBnt.FontSize = 22;
		if(text2 != null){
			text1.text = data.leader_name;
			text2.text = string.Format(LanUtil.getValue(110284), data.leader_name);
		}
		GameObject monster = Object.Instantiate(ThingUtil.getThingById(10000001).self) as GameObject;
		monster.transform.parent = NpcTalkPopup.instance.transform;
		monster.transform.localEulerAngles = new Vector3(0,180,0);
		monster.transform.localScale = Vector3.one * 2;
		monster.transform.localPosition = new Vector3(-388,-69,-100);
		// admire_sort is 1-based and comes from the message kept in myMsg; the first grandchild
		// under that node is hidden when it exists.
		string nodeName = AssemblyCSharp.GlobalVar.player._weapon_hand_path_when_rideon[myMsg.admire_sort - 1];
		if(monster.transform.Find(nodeName).childCount != 0){
			if(monster.transform.Find(nodeName).GetChild(0).childCount != 0){
				monster.transform.Find(nodeName).GetChild(0).GetChild(0).gameObject.SetActive(false);
			}
		}
		monster.transform.Find("root/root_zhixing/name").gameObject.SetActive(false);
		Invoke("showDirection",0.5f);
	}
	private static Proto80401402 myMsg;
	/// <summary>
	/// myMsg is kept even when leader_id is 0, but data, and so the popup, is set only for a real
	/// leader. The message is changed in place below.
	/// </summary>
	public static void CallShowStatu(Proto80401402 msg){
		myMsg = msg;
		if(msg.leader_id == 0)return;
		data = msg;
		UsData myData = new UsData();
		myData.roleId = 10000001;
		myData.cid = myData.roleId.ToString();
		myData.nickname = msg.leader_name;
		myData.career = msg.admire_sort;
		myData.scale = Vector3.one * 1.5f;
		myData.hp = myData.maxHp = 5;
		myData.px = 2619;
		myData.py = 4179;
		myData.dir = 65;
		myData.category = "roles";
		myData.kind = AnKind.NPC;
		myData.srcCid = AnUtil.getUserCId(myData.career,myData.gender);
		// A fashion part missing on one side is filled from the normal equipment; for example,
		// fashion clothes set with fashion weapon 0 takes weapon_id.
		if(msg.fashion_clothes != 0 && msg.fashion_weapon == 0)
			msg.fashion_weapon = msg.weapon_id;
		else if(msg.fashion_weapon != 0 && msg.fashion_clothes == 0){
			msg.fashion_clothes = msg.clothes_id;
		}
		if(msg.weapon_id != 0){
			myData.equipList[ToolUtil.PART_WEAPON] = MoreUtil.equip(msg.weapon_id.ToString()) as EquipVO;
		}
		if(msg.clothes_id != 0){
			myData.equipList[ToolUtil.PART_CLOTH] = MoreUtil.equip(msg.clothes_id.ToString()) as EquipVO;
		}
		if(msg.fashion_weapon != 0 || msg.fashion_clothes != 0){
			myData.fashionList[ToolUtil.PART_WEAPON] = MoreUtil.equip(msg.fashion_weapon.ToString()) as EquipVO;
			myData.fashionList[ToolUtil.PART_CLOTH] = MoreUtil.equip(msg.fashion_clothes.ToString()) as EquipVO;
		}
		ThingUtil.addUser(myData);
		ThingUtil.getThingById(myData.roleId).performancePriority = 1;
		ThingUtil.playerDic().Remove(myData.roleId.ToString());
		if(myData.career == 3)
			FrameTimerManager.getInstance().add(30,0,setTitleY);
	}
	
	/// <summary>
	/// Runs from the frame timer until the statue thing is gone or its model exists. In both cases
	/// it removes itself, and in the second it first lifts the name label to y 60.
	/// </summary>
	private static void setTitleY(){
		ThingPlayer myThing = ThingUtil.getThingById(10000001);
		if(myThing == null){
			FrameTimerManager.getInstance().remove(setTitleY);
			return;
		}
		if(myThing.self != null){
			myThing.self.transform.Find("root/root_zhixing/name/Label").transform.localPosition = new Vector3(0,60,0);
			FrameTimerManager.getInstance().remove(setTitleY);
		}
	}
	public static void ShowRespectWindow(){
		if(instance == null)
			instance = UICreate.create<StatueRespectPopup>(DataUtils.getMainUIGo, 0, 0, 0);
	}
	private void showDirection(){
		if(NpcTalkPopup.instance != null){
			Transform direction = NpcTalkPopup.instance.transform.FindChild("direction");
			if(direction != null){
				direction.gameObject.SetActive(true);
			}
		}
	}
	private void OnButtonClick(GameObject go){
		if(go.name == "yes"){
			AppFacade.getInstance().SendNotification("rRespectStatu");
		}
		// Calls Unity's Object.Destroy with the GameObject, which overload resolution picks over
		// the parameterless Destroy below.
		Destroy(gameObject);
		DramaControl.instance.canMove = true;
		AppFacade.getInstance().SendNotification("menuOpen",new ModuleParam("npcTalk",-1,2));
	}
	/// <summary>
	/// Resets the static popup state and lets the drama control move again.
	/// </summary>
	private void Destroy(){
		instance = null;
		data = null;
		DramaControl.instance.canMove = true;
	}
}
