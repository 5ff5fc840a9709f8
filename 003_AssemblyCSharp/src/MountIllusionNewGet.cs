/*
 * Singleton popup that announces a newly obtained mount illusion. It shows a background, a "got"
 * label with the mount's name, a name image and the 3D mount model with its attached effects.
 * showWindow stores the id before show(). Start then builds the UI from that id. Closing through
 * the button cleans up the atlases and releases the module resource.
 */
using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;

public class MountIllusionNewGet : Popup {
	
	private int id;
	public static MountIllusionNewGet instance;
	UIAtlasSimpleBg bg;
	UIAtlasSimpleBg name;
	UIEffect mount;
	/// <summary>
	/// Records every model and effect URL loaded by this popup.
	/// </summary>
	List<string> mountCleanList = new List<string>();
	UILabel lblGet;
	void Start()
	{
		initUI ();
		// initUI must run first, because setdata appends to lblGet's text.
		setdata ();
		z = -500;
        updateReaderQ(3410);
    }

	void initUI()
	{
        transform.localScale = Vector3.one;
		bg = UICreate.createUIAtlasSimpleBg (gameObject, UrlManager.ModuleAtlasPath("mountIllusion","show_bg","uiatlas"),0,0,1,1,0);
		lblGet = UICreate.createLabel (gameObject, LanUtil.getValue (110768), -76, -136, 100,30,20);
		lblGet.effectStyle = UILabel.Effect.None;
		lblGet.name = "lblGet";
		lblGet.depth = 1;
		lblGet.fontSize = 24;
		Button button = UICreate.createButton (gameObject, LanUtil.getValue (105702), 0, 0, 125, 60, 24);
		button.setSize (122,58);
		button.setDepth (1);
		button.setLocation (-5,-180,-10);
		button.onClick = delegate(GameObject go) {
			destroy();
		};
	}

	void setdata()
	{
		// Appends the green, colour-tagged mount name after the localized prefix already set in
		// initUI.
		lblGet.text += "[00ff00]"+JsonUtil.getString(MountEvolutionConfig.getConfig(),id+".name") + "[-]";
		name = UICreate.createUIAtlasSimpleBg (gameObject, UrlManager.ModuleAtlasPath("mountIllusion",id+"_name","uiatlas"),0,182,1,1,0);
        name.depth = 1;
		setMountModel ();
	}

	/// <summary>
	/// The model's local position and Euler angles come from the config keys
	/// "&lt;id&gt;.posX/posY/posZ" and "&lt;id&gt;.angleX/angleY/angleZ".
	/// </summary>
	public void setMountModel()
	{
		GameObject go = UICreate.createGameObject (gameObject,-282,269);
		string url = UrlManager.ModelPath(id.ToString(),"mounts");
        mount = UICreate.createEffect(go, url, 0, 0, 0, setEffect);
		mountCleanList.Add (url);
		Dictionary<string,object> data = MountEvolutionConfig.getConfig ();
		mount.transform.localPosition = new Vector3 (JsonUtil.getInt(data,id+".posX"),JsonUtil.getInt(data,id+".posY"),JsonUtil.getInt(data,id+".posZ"));
		mount.transform.eulerAngles = new Vector3 (JsonUtil.getInt(data,id+".angleX"),JsonUtil.getInt(data,id+".angleY"),JsonUtil.getInt(data,id+".angleZ"));
	}
	
	/// <summary>
	/// Runs as the model's load callback, once mount.content exists. Each mountPoint entry is a
	/// pair: a bone name under root_renwu, and a suffix for a "GUI_ZQ_" effect model. The first
	/// missing bone logs an error and stops the loop, so later entries are skipped.
	/// </summary>
	void setEffect()
	{
		List<object> MountPoints = JsonUtil.getMiniObject(MountEvolutionConfig.getConfig(), id+".mountPoint") as List<object>;
		List<object> listData;
		for (int i=0;i<MountPoints.Count;i++)
		{
			listData = MountPoints[i] as List<object>;
			string point = listData[0].ToString();
			string url = UrlManager.ModelPath("GUI_ZQ_"+listData[1],"mounts/effects");
			Transform t = mount.content.transform.Find ("root_renwu/"+point);
			if (t==null) {
				DebugManager.LogError (listData[1]+" effect point is not found");
				return;
			}
            UIEffect mounte = UICreate.createEffect(t.gameObject, url, 0, 0, 0, null);
			mountCleanList.Add (url);
            mounte.transform.localEulerAngles = Vector3.zero;

        }
	}

	public override void destroy ()
	{
        if (name != null)
        {
            name.Clean();
            name = null;
        }
        if (bg != null)
        {
            bg.Clean();
            bg = null;
        }
        LoadManager.getInstance().removeResource(UrlManager.ModelPath("mountIllusion", "uiatlas"));
        LoadManager.UnloadUnusedAssets();
        base.destroy ();
	}

	/// <summary>
	/// Created lazily on a new GameObject. Callers reach it through this method and then call
	/// showWindow.
	/// </summary>
	public static MountIllusionNewGet getInstance()
	{
		if (instance == null) {
			GameObject obj = new GameObject ();
			instance = obj.AddComponent<MountIllusionNewGet> ();
			obj.name = "MountIllusionNewGet";
		}
		return instance;
	}

	internal void showWindow(int id)
	{
		this.id = id;
		show ();
	}
}
