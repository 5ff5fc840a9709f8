/*
 * Builds a small info box holding a title, a hidden completion label and a soft-clipped,
 * vertically scrolling grid, then fills the grid with one row per task entry of a Proto80400370
 * message. setData keys rows by each entry's mid in a Hashtable. The first time a mid appears it
 * creates a row with an action label, an underlined name, a progress count and a completion label;
 * later calls only refresh the count and show or hide the completion label. The static data field
 * lets a message that arrives before Start be applied once the grid exists. Clicking a row sends
 * the player to a matching AnimalPlayer, and ShowMissionAwardsPanel opens a reward panel for a
 * task found in that same static data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
public class XianZhongInfoPanel : MonoBehaviour
{
	/// <summary>
	/// Per-row state for one mid: whether the row currently counts as finished, plus the count and
	/// completion labels that setData rewrites in place.
	/// </summary>
	class LabelItems{
		public bool _isFinished = false;
		public UILabel _lblNum = null;
		public UILabel _lblWanCheng = null;
	}

	/// <summary>
	/// Assigned in the constructor, so it refers to the most recently constructed panel.
	/// </summary>
	public static XianZhongInfoPanel instance;

	/// <summary>
	/// Read by Start, which replays it, and by ShowMissionAwardsPanel, which looks task ids up in
	/// it.
	/// </summary>
	public static Proto.Proto80400370 data = null;

	/// <summary>
	/// Maps a task entry's mid to its LabelItems. Its Count also numbers new rows (item0, item1,
	/// ...), which works because entries are never removed.
	/// </summary>
	private Hashtable itemsHashTable = new Hashtable();

	private UIGrid lblGrid = null;

	private UILabel lblAllFinish = null;

	/// <summary>
	/// Set once a message reports finish_flag 1. From then on setData only re-shows lblAllFinish,
	/// because by then the grid has been destroyed.
	/// </summary>
	private bool finishFlag = false;

	public XianZhongInfoPanel ()
	{
		instance = this;
	}

	private void Start ()
	{
		this.transform.localPosition = new Vector3 (30f, -70f);

		UISprite sp = UICreate.createUISprite (this.gameObject, "infoBg", 0, 0);
		sp.SetDimensions (250, 197);
		// Depth -1 keeps the background behind every label created below.
		sp.depth = -1;
		UILabel lbl = UICreate.createLabel (this.gameObject, LanUtil.getValue (107517), -33, 73, 100, 30);
		lbl.color = new Color (83f / 255f, 202f / 255f, 230f / 255f);
		lbl.effectStyle = UILabel.Effect.Outline;
		lbl.depth = 2;

		lblAllFinish = UICreate.createLabel (this.gameObject, LanUtil.getValue (107518), -105, -10, 100, 30);
		lblAllFinish.color = new Color (255f / 255f, 245f / 255f, 74f / 255f);
		lblAllFinish.effectStyle = UILabel.Effect.Outline;
		lblAllFinish.gameObject.SetActive (false);

		// The scroll container. The UIPanel soft-clips to a 250x140 region centred 20 units down,
		// and the UIScrollView moves only vertically.
		GameObject btn = new GameObject ();
		btn.transform.parent = this.transform;
		btn.transform.localScale = Vector3.one;
		btn.transform.localPosition = Vector3.zero;
		btn.name = "scrollView";
		
		UIPanel panel = btn.AddComponent<UIPanel> ();
		UIScrollView _scrollView = btn.AddComponent<UIScrollView> ();
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		panel.clipSoftness = new Vector2 (2, 2);
		panel.baseClipRegion = new Vector4 (0f, -20, 250f, 140f);
		panel.depth = 2;
		_scrollView.movement = UIScrollView.Movement.Vertical;
		
		GameObject _gridGameObject = new GameObject ();
		_gridGameObject.transform.parent = btn.transform;
		_gridGameObject.transform.localScale = Vector3.one;
		// Rows stack downward 25 units apart, starting 30 units above the panel centre.
		_gridGameObject.transform.localPosition = new Vector3 (0f, 30f, 0f);
		_gridGameObject.name = "grid";
		this.lblGrid = _gridGameObject.AddComponent<UIGrid> ();
		this.lblGrid.cellWidth = 100f;
		this.lblGrid.cellHeight = 25f;
		this.lblGrid.arrangement = UIGrid.Arrangement.Vertical;
		
		// The collider lets drags on the grid reach the UIDragScrollView, which scrolls the panel.
		// At 300x300 it covers the whole clip region.
		UIDragScrollView _dragScrollView = this.lblGrid.gameObject.AddComponent<UIDragScrollView> ();
		BoxCollider _col = this.lblGrid.gameObject.AddComponent<BoxCollider> ();
		
		_dragScrollView.scrollView = _scrollView;
		_col.size = new Vector3 (300f, 300f, 1f);

		// Replays a message that arrived before Start, now that lblGrid exists.
		if (data != null)
			setData (data);

	}

	public void setData (Proto.Proto80400370 data)
	{
		if (finishFlag) {
			lblAllFinish.gameObject.SetActive(true);
			return;
		}

		for (int i =0; i < data.task_set.Count; i++) {
			Proto.ProtoLTItem item = data.task_set [i];

			// For a mid already shown, the count text is refreshed and the completion label is
			// toggled only on a change of state. Only exact equality counts as finished: 3/5 then
			// 5/5 shows it, and a later 4/5 hides it again.
			if (itemsHashTable.ContainsKey (item.mid)) {
				LabelItems _labelItem = (LabelItems)itemsHashTable [item.mid];
				if (!_labelItem._isFinished) {
					string str = "(" + item.finish_num + "/" + item.need_num + ")";
					_labelItem._lblNum.text = str;
					if (item.finish_num == item.need_num) {
						_labelItem._lblWanCheng.alpha = 1f;
						_labelItem._isFinished = true;
					}
				} else {
					string str = "(" + item.finish_num + "/" + item.need_num + ")";
					_labelItem._lblNum.text = str;
					if (item.finish_num != item.need_num) {
						_labelItem._lblWanCheng.alpha = 0f;
						_labelItem._isFinished = false;
					}
				}

				continue;
			}

			int idx = itemsHashTable.Count;


			GameObject objItem = new GameObject ();
			objItem.transform.parent = lblGrid.gameObject.transform;
			objItem.transform.localScale = Vector3.one;
			objItem.transform.localPosition = Vector3.zero;
			objItem.name = "item"+idx.ToString();
			
			// A faint, row-wide sprite with a collider, so a click anywhere on the row triggers
			// OnClick.
			UISprite sprite = UICreate.createUISprite (objItem, "infoBg", -42, 0, null);
			sprite.type = UISprite.Type.Simple;
			sprite.SetDimensions (155, 20);
			sprite.depth = 1;
			sprite.alpha = 0.1f;
			BoxCollider col = sprite.gameObject.AddComponent<BoxCollider> ();
			col.size = new Vector3 (155f, 20f, 1f);
			
			// item is declared inside the loop, so each row's handler keeps its own entry's mid.
			UIEventListener.Get (sprite.gameObject).onClick = delegate (GameObject go) {
				OnClick (item.mid);
			};
			
			string str1 = "";
			// The display name is read from the "robot" config under the key "<mid>.name".
			string namestr = JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("robot"), item.mid + ".name");
			
			UISprite icon = UICreate.createUISprite (objItem, "diamond", -110, 0);
			if (FightControl.canCollect (item.mid.ToString())) {
				str1 = LanUtil.getValue(107520); // 采集
			} else {
				str1 = LanUtil.getValue(107521); // 讨伐
			}
			
			LabelItems _labelItem2 = new LabelItems();
			UILabel lblopt = UICreate.createLabel(objItem, str1,-100,0,100,30);
			lblopt.effectStyle = UILabel.Effect.Outline;
			lblopt.effectDistance = new Vector2(0.6f,0.6f);
			lblopt.color = new Color(0f/255f, 255f/255f, 0f/255f);
			
			str1 = "[u]" + namestr + "[/u]";
			UILabel lblname = UICreate.createLabel(objItem, str1,-63,0,100,30);
			lblname.effectStyle = UILabel.Effect.Outline;
			lblname.effectDistance = new Vector2(0.6f,0.6f);
			
			str1 = "(" + item.finish_num + "/" + item.need_num + ")";
			UILabel lblnumber = UICreate.createLabel(objItem, str1,-7,0,100,30);
			lblnumber.effectStyle = UILabel.Effect.Outline;
			lblnumber.effectDistance = new Vector2(0.6f,0.6f);
			lblnumber.color = new Color(0f/255f, 255f/255f, 0f/255f);
			_labelItem2._lblNum = lblnumber;
			
			UILabel lblfinish = UICreate.createLabel(objItem, LanUtil.getValue(107519),60,0,100,30);
			lblfinish.color = new Color(255f/255f,245f/255f,74f/255f);
			lblfinish.effectStyle = UILabel.Effect.Outline;
			lblfinish.effectDistance = new Vector2(0.6f,0.6f);
			lblfinish.fontSize = 16;
			_labelItem2._lblWanCheng = lblfinish;

			// Because of the ContainsKey check above, a mid repeated within one message updates
			// this row instead of being added twice.
			itemsHashTable.Add(item.mid, _labelItem2);
			
			if (item.need_num == item.finish_num)
				lblfinish.alpha = 1f;
			else
				lblfinish.alpha = 0f;

			

		}

		// Destroy takes effect later in the frame, so the grid is unparented and its field cleared
		// first. The null check stops a second pass from touching it.
		if (data.finish_flag == 1) {
			// 完成
			this.finishFlag = true;
			if (this.lblGrid != null) {
				UIGrid _grid = this.lblGrid;
				this.lblGrid.transform.parent = null;
				this.lblGrid = null;
				DestroyObject(_grid.gameObject);
			}
			lblAllFinish.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Finds the first entry in the static data whose tid equals msg.task_id and opens a
	/// MissionRewardsPanel under this panel's parent at (100, -70). need_num is passed as both
	/// counts. If data is null or no tid matches, nothing happens.
	/// </summary>
	public void ShowMissionAwardsPanel (Proto.Proto80400371 msg)
	{
		Proto.Proto80400370 _data = XianZhongInfoPanel.data;
		if (_data != null) {
			for (int i=0; i<_data.task_set.Count; i++) {
				Proto.ProtoLTItem item = _data.task_set[i];
				if (msg.task_id == item.tid) {
					string str = "";
					if (FightControl.canCollect (item.mid.ToString())) {
						str = LanUtil.getValue (107520); // 采集
					} else {
						str = LanUtil.getValue (107521); // 讨伐
					}
					string namestr = JsonUtil.getString (ConfigManager.getInstance ().getMiniJson ("robot"), item.mid + ".name");
					
					MissionRewardsPanel panel = UICreate.create<MissionRewardsPanel>(base.transform.parent.gameObject,100f,-70f,0);
					panel.SetRewardsInfo(str, namestr, item.need_num, item.need_num , msg);

					break;
				}
			}
		}
	}

	/// <summary>
	/// Scans the scene's things for the first AnimalPlayer whose data.cid equals the mid as a
	/// string. The player moves there with PRODUCE if the mid can be collected, otherwise with
	/// FIGHT. With no match, nothing happens.
	/// </summary>
	private void OnClick (int id)
	{
		Dictionary<string,ThingPlayer>dic = ThingUtil.things ();
		foreach (ThingPlayer t in dic.Values) {
			AnimalPlayer other = t as AnimalPlayer;
			if (other == null)
				continue;
			if (other.data.cid == id.ToString ()) {
				if (FightControl.canCollect(id.ToString())) {
					RolePlayer.getInstance ().moveToObject (other, RolePlayer.PRODUCE);
				} else {
					RolePlayer.getInstance ().moveToObject (other, RolePlayer.FIGHT);
				}
				break;
			}
		}
	}
}
