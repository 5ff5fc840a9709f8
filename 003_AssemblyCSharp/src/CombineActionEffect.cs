/*
 * Combines one main action effect with add_count copies of a second effect, all obtained from the
 * EffectManager, and plays them as one unit. Settings come from the main effect's config entry.
 * Play waits, through each part's callBack, until every part has an avatar. It then places the
 * main part at the caster or target point and, for hang 0, parents each extra under the main
 * part's children sub01, sub02 and so on. A frame timer then disposes all parts together and
 * returns this object to its pool.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

internal class CombineActionEffect
{
	public List<AssemblyCSharp.ActionEffect> actionEffectList = new List<AssemblyCSharp.ActionEffect>();
	public string eId1;
	public AssemblyCSharp.ActionEffect actionEffect1;
	protected int hang = 0;
	protected int _add_count;
	protected AssemblyCSharp.ThingPlayer _self;
	protected object _target;
	protected float _scale;
	protected bool _loadToPlay = false;
	public int recovery = 0;
	private int _position;
	protected bool _has_deriction = false;
	public AssemblyCSharp.AttackVO _vo;
	protected float _add_time = 0f;
	protected string hangPath = null;

	public CombineActionEffect (string eId1, string eId2, int add_count, int position = 0, AssemblyCSharp.AttackVO vo = null)
	{
		this.eId1 = eId1;
		this._add_count = add_count;
		this._position = position;
		this._vo = vo;

		this.actionEffect1 = AssemblyCSharp.EffectManager.getInstance ().createActionEffect (eId1);
		for (int i = 0; i < add_count; i++) {
			actionEffectList.Add (AssemblyCSharp.EffectManager.getInstance ().createActionEffect (eId2));
		}

		recovery = 45;

		var obj = AssemblyCSharp.JsonUtil.getMiniObject (AssemblyCSharp.ConfigManager.getInstance ().getMiniJson ("effect"), eId1) as Dictionary<string, object>;
		if (obj != null) {
			if (obj.ContainsKey ("time")) {
				recovery = AssemblyCSharp.JsonUtil.getInt (obj, "time");
			}
			if (obj.ContainsKey ("direction")) {
				_has_deriction = true;
			}
			if (obj.ContainsKey ("hang")) {
				hang = AssemblyCSharp.JsonUtil.getInt (obj, "hang");
			}
			if (obj.ContainsKey ("hangPath")) {
				hangPath = AssemblyCSharp.JsonUtil.getString (obj, "hangPath");
			}
		}
	}

	public void play (AssemblyCSharp.ThingPlayer self, float scale = 1f, object target = null, float add_time = 0f)
	{
		_self = self;
		_target = target;
		_scale = scale;
		_add_time = add_time;
		// Checks every sub-effect here; loadedToPlay also verifies all of them before
		// replaying.
		bool subsLoaded = true;
		for (int i = 0; i < _add_count; i++) {
			if (!actionEffectList[i].avatar) subsLoaded = false;
		}
		if (!actionEffect1.avatar || !actionEffectList[0].avatar || !subsLoaded) {
			// Every part gets the same callback, so whichever load finishes last finds all avatars
			// ready in loadedToPlay and replays play.
			actionEffect1.callBack = loadedToPlay;
			for (int i = 0; i < _add_count; i++) {
				actionEffectList[i].callBack = loadedToPlay;
			}
			_loadToPlay = true;
			return;
		}
		_loadToPlay = false;
		if (actionEffect1.avatar == null ||
		    actionEffectList[0].avatar == null ||
		    self == null ||
		    self.avatar == null) {
			disposeObject ();
			return;
		}
		
		Vector2 p;
		if (_position == 0) {
			p = self.currentPoint;
		} else {
			AssemblyCSharp.ThingPlayer t = target as AssemblyCSharp.ThingPlayer;
			// When the target is not a player, the attack's targetPoint is used instead.
			if (t == null) p = _vo.targetPoint;
			else p = t.currentPoint;
		}
		Quaternion rotation;
		if (_has_deriction) {
			rotation = Quaternion.Euler (new Vector3 (0, -self.direction, 0))*AssemblyCSharp.Direction2D.RIGHT;
		} else {
			rotation = Quaternion.Euler (new Vector3 (0, -90, 0))*AssemblyCSharp.Direction2D.RIGHT;
		}
		if (hang == 0) {
			actionEffect1.avatar.transform.rotation = rotation;
			actionEffect1.avatar.transform.localPosition = new Vector3 (p.x, 0, p.y);
			actionEffect1.avatar.transform.localScale = Vector3.one;
			for (int i = 0; i < _add_count; i++) {
				// Extra i goes under sub0(i+1), so the third extra goes under sub03.
				actionEffectList[i].avatar.transform.parent = actionEffect1.avatar.transform.Find ("sub0" + (i + 1));
				actionEffectList[i].avatar.transform.localEulerAngles = Vector3.zero;
				actionEffectList[i].avatar.transform.localPosition = Vector3.zero;
			}
		}
		for (int i = 0; i < _add_count; i++) {
			actionEffectList[i].avatar.SetActive (true);
		}
		actionEffect1.avatar.SetActive (true);

		// add_time seconds become extra ticks at 30 each, so recovery 45 with add_time 1 gives 75.
		if (recovery > 0) FrameTimerManager.getInstance ("default").add (recovery + (int)(add_time * 30), 0, disposeObject);
	}

	protected void GetOffEffectFromSelf () {
		actionEffect1.avatar.transform.parent = null;
	}

	protected void loadedToPlay () 
	{
		if (actionEffect1.avatar != null) {
			// This returns early while any extra is still loading, and that extra's own load
			// completion calls this again.
			for (int m = 0; m < _add_count; m++) { 
                if (actionEffectList[m].avatar == null)
                {
                    return;
                }
				// The callbacks are cleared before replaying, so a later load completion cannot
				// start play a second time.
				actionEffectList[m].callBack = null;
			}
			actionEffect1.callBack = null;
			play (_self, _scale, _target, _add_time);
		}
	}

	public void disposeObject () 
	{
		_self = null;
		_target = null;

		// Each part returns itself to its own pool in its disposeObject, and then this wrapper is
		// returned.
		actionEffect1.disposeObject ();
		for (int m = 0; m < _add_count; m++) { 
			actionEffectList[m].disposeObject ();
		}
		// Removing the timer keeps an early disposal from running again when the timer fires.
		FrameTimerManager.getInstance ("default").remove (disposeObject);
		AssemblyCSharp.EffectManager.getInstance ().returnCombineActionEffect (this);
	}
}
