using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// A cloud slot of the training screen. Refresh shows a cloud of level 1 to 21 (0 empties the slot)
/// as the effect GUI_lingQi1..5 or, for type 1, GUI_xianQi1..5, one effect per four levels; absorb
/// bursts it when the clouds are collected. TrainingWindow releases the effect bundles.
/// </summary>
public class Cloud : MonoBehaviour
{
	/// <summary>Level of the cloud in this slot; 0 when empty.</summary>
	public int cloudCount;
	private int cloudType;
	private string effectName;
	private GameObject effect;
	private UILabel lblLevel;

	public void Refresh(int level, int type)
	{
		cloudCount = level;
		cloudType = type;
		if (lblLevel == null)
		{
			lblLevel = UICreate.createLabel(gameObject, "", 0, -30, 60, 30, 18);
			lblLevel.name = "lblLevel";
			lblLevel.depth = 3;
		}
		lblLevel.text = level != 0 ? level.ToString() : "";
		string name = level != 0 ? (type == 1 ? "GUI_xianQi" : "GUI_lingQi") + Mathf.Clamp((level + 3) / 4, 1, 5) : null;
		if (name == effectName)
			return;
		clearEffect();
		effectName = name;
		if (name != null)
			LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(name, "effects/trainingEffect"), loadEffect, name, null, null, 2);
	}

	private void loadEffect(LoadParam param)
	{
		// A later Refresh may have asked for another effect while this one loaded.
		if (this == null || param.customParam.ToString() != effectName || effect != null)
			return;
		effect = addEffect(param);
	}

	private GameObject addEffect(LoadParam param)
	{
		GameObject go = Instantiate(param.assetbundle.Load(param.customParam.ToString(), typeof(GameObject))) as GameObject;
		EffectUitl.resetShader(go.transform);
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	/// <summary>Collecting: an occupied slot bursts and is emptied.</summary>
	public void absorb()
	{
		if (cloudCount == 0)
			return;
		string boom = cloudType == 1 ? "GUI_xianQi_boom" : "GUI_lingQi_boom";
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(boom, "effects/trainingEffect"), loadBoom, boom, null, null, 2);
		Refresh(0, cloudType);
	}

	private void loadBoom(LoadParam param)
	{
		if (this == null)
			return;
		Destroy(addEffect(param), 1f);
	}

	private void clearEffect()
	{
		if (effect != null)
		{
			Destroy(effect);
			effect = null;
		}
	}

	private void OnDestroy()
	{
		clearEffect();
	}
}
