/*
 * A pet character that follows a UserPlayer owner. On each body load it releases earlier
 * mount-effect bundles, applies visibility, and then reads the petPoint config for its srcCid. It
 * loads each listed effect asynchronously and records each URL in mountUnloadList, so
 * clearMountEffect and dispose can release them. loadMountEffect attaches each loaded effect under
 * a bone of the avatar. A child title object carries PetTitleAndName, which is refreshed through a
 * timer. The avatar and title are shown or hidden by performance priority, the pet-shield setting
 * and the watching state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
public class Pet : AnimalPlayer, IFollower
{
	protected PetTitleAndName titleAndname;
	
	private UserPlayer _owner;
	
	protected GameObject go;
	
	/// <summary>
	/// Subtracted from data.px in standBy. With 0, the pet stands exactly at its own data
	/// coordinates.
	/// </summary>
	private int distanceFromMaster = 0;
	
	/// <summary>
	/// Overridden empty, so the base version never runs for pets.
	/// </summary>
	protected override void initBoxCollider()
	{
	}

	public override void initTitle()
	{
		// Needs _avatar to be loaded with a root/name child, and the title object is created under
		// it.
		go = UICreate.createGameObject(this._avatar.transform.Find("root/name").gameObject, 0, 0, 0);
		go.name = "petNameAndTitle";
		titleAndname = go.AddComponent<PetTitleAndName>();
		this.go.transform.localPosition = Vector3.zero;
		this.go.transform.rotation = Direction2D.TITLE_RATATION;
	}
	
	public override void initBody()
	{
		base.initBody();
	}
	
	List<string> mountUnloadList = new List<string>();
	public override  void loadBodyComplete(LoadParam param)
	{	
		// Releases the bundles from any earlier load first, so mountUnloadList holds only the
		// current effects.
		clearMountEffect();
		base.loadBodyComplete(param);
		setPerformanceVisible(this.performancePriority);
		// Looks up "<srcCid>.petPoint": for srcCid "p1" the key is "p1.petPoint". Each entry is a
		// list whose item 0 is the attach point and item 1 is the effect name.
		List<object> ss = JsonUtil.getMiniObject(MountEvolutionConfig.getPetConfig(),data.srcCid+".petPoint") as List<object>;
		if (ss != null)
		{
			int length = ss.Count;
			List<object> arr;
			string effectName;
			string url;
			for (int i = 0; i < length; i++)
			{
				arr = ss[i] as List<object>;
				effectName = arr[1].ToString();
				if(effectName!="")
				{
					Dictionary<string, string> parma = new Dictionary<string, string>(); 
					parma ["effectName"] = effectName;
					parma ["effectPoint"] = arr[0].ToString(); 
					url = UrlManager.ModelPath(effectName,"mounts/effects");
					// The list is null after dispose, so it is recreated here if needed.
					if(mountUnloadList==null)
						mountUnloadList=new List<string>();
					mountUnloadList.Add(url);
					// loadMountEffect reads the dictionary back from param.customParam.
					LoadManager.getInstance().LoadSceneUnity3d(url,new  LoadRequest.DownCompleteDelegate (loadMountEffect),parma, null, null, 2);
				}
			}
		}
	}
	
	
	
	public void loadMountEffect(LoadParam param)
	{
		if (param == null || param.customParam == null || param.assetbundle == null)
			return;
		Dictionary<string, string> m_Parma = param.customParam as Dictionary<string, string>;
		if (m_Parma == null || !m_Parma.ContainsKey("effectPoint") || !m_Parma.ContainsKey("effectName"))
			return;
		string effectPoint = m_Parma["effectPoint"];
		
		string effectName = m_Parma["effectName"];
		
		
		if(effectPoint ==null ||effectName ==null || _avatar == null)
			return;
		// Effects attach under root/root_renwu/<point>, except that the point "rootLayer" attaches
		// to the root node itself.
		Transform t = _avatar.transform.Find("root/root_renwu/"+effectPoint);
		if(effectPoint=="rootLayer")
			t = _avatar.transform.Find("root/");
		if(t==null)
		    return;
		GameObject obj = GameObject.Instantiate(param.assetbundle.Load(effectName,typeof(GameObject))) as GameObject;
		if(obj==null)
			return;
		obj.name = effectName;
		obj.transform.parent = t;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = new Quaternion(0,0,0,0);
		EffectUitl.resetShader(obj.transform);	
	}
	
	
	private void clearMountEffect()
	{
		if (mountUnloadList!=null)
		{
			int effectListNum = this.mountUnloadList.Count;
			for (int i = 0; i < effectListNum; i++)
			{
				LoadManager.getInstance().removeResource(this.mountUnloadList[i]);
			}
			this.mountUnloadList.Clear();
		}
	}
	public void PlayerEffect(String effectId)
	{
		if (this._avatar == null)
			return;
		var nameNode = this._avatar.transform.Find("root/name");
		// Each call creates a new image under the name node, and effectImage keeps only the latest
		// one.
		effectImage = UICreate.create<UIAtlasSimpleBg>(nameNode.gameObject, 0, 0, 0.5f);
		effectImage.name = "effectImage";
		effectImage.MakePixelPerfect();
		effectImage.Url = UrlManager.ModuleAtlasPath("petEffects", effectId, "uiatlas");
		effectImage.transform.rotation = Direction2D.TITLE_RATATION;
		GameObject go = effectImage.gameObject;
		go.AddComponent<VipItemFly>();
		// Tweens the image to local (0,0,200) over 1 second, then sends the SwithOutEnd message to
		// the image object.
		var swithOuthParams = iTween.Hash("position", new Vector3(0,0,200), "time", 1, "islocal",
			true, "oncomplete", "SwithOutEnd"
			);
		iTween.MoveTo(go, swithOuthParams);
	}
	
	public override void updateDisplayName(String value = "")
	{
		// The value is ignored. The refresh is scheduled through the timer, and onTimer pushes
		// anData to the title component.
		FrameTimerManager.getInstance().add(10,1,this.onTimer);
	}
	
	public override void attack(AttackVO vo)
	{
		base.attack(vo);
		stopWalking();
	}

	private void onTimer()
	{
		if (titleAndname != null)
			this.titleAndname.setTitleAndName((this.anData as PetData));
	}
	
	private UIAtlasSimpleBg effectImage;
	
	/// <summary>
	/// The IFollower callbacks are empty here. MyPet calls these base versions, and the calls do
	/// nothing.
	/// </summary>
	public void onTargetDead(AnimalPlayer leader)
	{
		
	}
	
	public void onTargetGone(AnimalPlayer leader)
	{
	
	}
	
	public void onTargetMoved(AnimalPlayer animal)
	{
		
	}
	
	public void moveTo(Vector2 endPoint)
	{
		changePath();
		ArrayList path = MoveUtil.gotoPoint(this.targetTilePoint ,endPoint);
		if (path != null)
		{
			// Discards the first point of the returned path before walking.
			path.RemoveAt(0);
			moveRoleByPath(path);
		}
	}
	
	public void walkTo(int x , int y)
	{
		// A one-point path that heads straight for (x, y), with no pathfinding.
		changePath();
		ArrayList path = new ArrayList();
		path.Add(new Vector2(x, y));
		moveRoleByPath(path);
	}
	
	public void moveRoleByPath(ArrayList path)
	{
	    if (path != null  &&  path.Count>0)
	    {
			walking(path);
	    }
	}

	public void standBy()
	{
		// Clears the pending path, copies the owner's facing and places the pet at once. It needs
		// owner to be non-null.
		walkingPath.Clear();
		this.direction = owner.direction;
		int x = data.px - distanceFromMaster;
		int y = data.py;
		setTitlePoint(x, y);
		updateInView();
	}
	
	public UserPlayer owner
	{
		get
		{ return _owner; }
		set
		{ 
			_owner = value;
			// Setting null only clears the field. MyPet.dispose calls removeFollower itself.
			if (value!=null)
				_owner.addFollower(this);
		}
	}
	
	public override int direction
	{
		get
		{
			return base.direction ;
		}
		set
		{
			// Ignored until the avatar exists. go must also exist, so initTitle has to run first.
			// The title and effect image are reset to TITLE_RATATION after turning.
			if(this._avatar)
			{
				base.direction = value;
				go.transform.localPosition = Vector3.zero;
				go.transform.rotation = Direction2D.TITLE_RATATION;
				if(effectImage!=null)
				{
					effectImage.transform.rotation = Direction2D.TITLE_RATATION;
				}
			}
		}
	}
	
	public override ThingData data
	{
		get
		{
			return base.data;
		}
		set
		{
			base.data = value;
		}
	}
	
	public override void setPerformanceVisible(int visible)
	{
		// With the pet shield on, only ZERO_PRIORITY gets through, so a shielded pet can be hidden
		// by priority but not shown again.
		if (SettingData.getInstance().VoData.isShieldPet && visible !=SettingControl.ZERO_PRIORITY) return;
		base.setPerformanceVisible(visible);
		if (visible == SettingControl.ZERO_PRIORITY)
		{
			if (this.titleAndname != null)
				this.titleAndname.gameObject.SetActive(false);
			if (this._avatar != null)
				this._avatar.SetActive(false);
		}
		else
		{
			if (this.titleAndname != null)
				this.titleAndname.gameObject.SetActive(true);
			if (this._avatar != null)
				this._avatar.SetActive(true);
		}
	}
		
	public override void SetWatchingStatue()
	{
		base.SetWatchingStatue(); 
		
		// A pet is hidden whenever ThingUtil.isWatchStatue is set and shown otherwise.
		if(ThingUtil.isWatchStatue)
		{
			if (this.titleAndname != null)
				this.titleAndname.gameObject.SetActive(false);
			if (this._avatar != null)
				this._avatar.SetActive(false);
		}
		else
		{
			if (this.titleAndname != null)
				this.titleAndname.gameObject.SetActive(true);
			if (this._avatar != null)
				this._avatar.SetActive(true);
		}	 
	}
	
	public override void dispose()
	{
		// Releases the model resource only when both srcCid and category are non-empty.
		if(data != null && data.srcCid != "" &&data.category!="")
		{
			LoadManager.getInstance().removeResource(UrlManager.ModelPath(data.srcCid,data.category));
		}
		base.dispose ();
		clearMountEffect();
		// Set to null after the release, and loadBodyComplete recreates it if the pet is loaded
		// again.
		this.mountUnloadList =null;
	}
}
}
