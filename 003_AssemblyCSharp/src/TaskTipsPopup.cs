/*
 * A single-instance popup that greets the player by nickname and offers a button that opens the
 * first routine or trial task in the task panel. getInstance creates it on a new GameObject, and
 * destroy frees its atlas and clears the instance so the next call builds a fresh one. The layout
 * is built in Start, so it appears only after Unity runs that method.
 */
using UnityEngine;
using Proto;
using AssemblyCSharp;
public class TaskTipsPopup : Popup {

	private static TaskTipsPopup instance;
	private Button btnSure;
	private TextInput nameInput;
	public ToolVO data;
	void Start(){
		this.transform.localScale = Vector3.one; 
		this.transform.localPosition = new Vector3 (0,0,-300);
		UISprite sprite = UICreate.createUISprite(this.gameObject,"defaultBaseboard7",0, 15);
		sprite.depth = -1;
		sprite.SetDimensions (528,251);
		//创建一个边框
		UISprite frame = UICreate.createUIAtlasSimpleBg (this.gameObject, UrlManager.ModuleAtlasPath("revival", "bg1"), -220, 47, 1, 1);
		frame.depth = 1;
		UISprite b1 = UICreate.createUISprite(this.gameObject,"defaultBaseboard3",0, 15);
		b1.SetDimensions (499,210);

		UICreate.createNormalLabel(this.gameObject,  string.Format(LanUtil.getValue(110410), GlobalVar.player.data.nickname) ,-91,101,200,30,20);
		UICreate.createNormalLabel(this.gameObject,LanUtil.getValue(110411),-67,70,310,200,20);
		Button go = UICreate.createButton(this.gameObject,LanUtil.getValue(110412),81,-51,123,59,24);
		go.setDepth (2);
		go.onClick = new  UIEventListener.VoidDelegate(this.go);	
		
		
		Button close = UICreate.createButton(this.gameObject,"",258,108,84,126,24);
		close.setDepth (2);
		close.styleName = "closeButton";
		close.onClick = new  UIEventListener.VoidDelegate(this.onClose);
	}
	/// <summary>
	/// Searches acceptList first and falls back to acceptedList, taking the first routine or trial
	/// task. tid stays 0 when nothing matches, and then no click is sent. The task panel child is
	/// found by using the task id as its name.
	/// </summary>
	void go(GameObject g){
		int tid = 0;
		foreach (TaskVO item in TaskControl.getInstance().acceptList) {
			TaskVO vo = item;
			if(vo.type == TaskConfig.ROUTINE || vo.type == TaskConfig.TRIAL){
				tid = vo.id;
				break;
			}
		}
		if(tid==0){
			foreach (TaskVO item in TaskControl.getInstance().acceptedList) {
				TaskVO vo = item;
				if(vo.type == TaskConfig.ROUTINE || vo.type == TaskConfig.TRIAL){
					tid = vo.id;
					break;
				}
			}
		}	
		if(tid != 0)
			TaskPanel.instance.transform.Find ("gameObject/panel/" + tid).SendMessage ("onClick",this.gameObject);
		// The popup is destroyed after 0.2 seconds whether or not a task was found.
		Invoke("destroy",0.2f);
	}
	void onClose(GameObject go){
		this.destroy();
	}

	public override void destroy ()
	{
		LoadManager.getInstance().removeResource(UrlManager.ModelPath("revival","uiatlas"));
		base.destroy ();
		instance = null;
	}

	public static TaskTipsPopup getInstance(){
		if(instance==null){
			GameObject go = new GameObject();
			instance = go.AddComponent<TaskTipsPopup>();
		}
		
		return instance;
	}
}
