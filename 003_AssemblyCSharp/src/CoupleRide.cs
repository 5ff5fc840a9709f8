// Written from its callers (MarryProxy: 80101401 plays one's own wedding ride, 80101402 stops it) and MarryUtil/FashionProxy: the ride keeps the wedding data in MarryUtil.selfData while it lasts (FashionProxy holds its window back 525 frames then), and carries the partner's model MarryUtil.getHubandSrc() on the player as FlowerCarPlayer carries its riders.
using UnityEngine;
using AssemblyCSharp;
using Proto;

public class CoupleRide
{
	public static CoupleRide instance;
	private GameObject partner;

	public void playEffect(Proto80101401 info)
	{
		if (instance != null) instance.dispose();
		instance = this;
		MarryUtil.selfData = info;
		LoadManager.getInstance().LoadSceneUnity3d(UrlManager.ModelPath(MarryUtil.getHubandSrc(), "roles"), loadPartnerComplete);
		FrameTimerManager.getInstance("default").add(525, 1, dispose);
	}

	private void loadPartnerComplete(LoadParam param)
	{
		if (instance != this || GlobalVar.player == null || GlobalVar.player.self == null) return;
		Transform pos = GlobalVar.player.self.transform.Find("root/root_rennwu/mount_point001");
		if (pos == null) return;
		partner = Object.Instantiate(param.assetbundle.Load(MarryUtil.getHubandSrc(), typeof(GameObject))) as GameObject;
		partner.transform.parent = pos;
		partner.transform.localPosition = Vector3.zero;
		partner.transform.localScale = Vector3.one;
	}

	public void dispose()
	{
		FrameTimerManager.getInstance("default").remove(dispose);
		if (partner != null) Object.Destroy(partner);
		partner = null;
		if (instance == this) {
			instance = null;
			MarryUtil.selfData = null;
		}
	}
}
