/*
 * A reward popup shown over the main UI. It reads as the action, the underlined mission name,
 * "(done/needed)" and a reached text, above a grid of reward icons and a button that counts down
 * the seconds left. SetRewardsInfo must run before Start, because Start builds the labels from the
 * strings it stores, while the icons are created inside SetRewardsInfo itself. Update ticks the
 * countdown and closes the popup at zero or as soon as FuBenUtil.isXianzhong() is false. The
 * button closes it early.
 */
using System;
using UnityEngine;
using Proto;
using AssemblyCSharp;

public class MissionRewardsPanel : MonoBehaviour
{
	private void Start()
	{
		gameObject.AddComponent<UIPanel>().depth = 5;
		
		this.transform.parent = DataUtils.getMainUIGo.transform;
		this.transform.localPosition = Vector3.zero;
		
		UISprite selfbg = UICreate.createUISprite(gameObject, "cellbg1", 0, 0, null, null);
		selfbg.SetDimensions(408f, 285f, 1f);
		selfbg.depth = 1;
		selfbg.type = global::UISprite.Type.Sliced;
		// A collider the size of the background lets it catch clicks across the whole popup.
		BoxCollider c_boxCollider = selfbg.gameObject.AddComponent<BoxCollider>();
		c_boxCollider.size = new Vector3(408, 285, 1);
		
		UISprite selfbg2 = UICreate.createUISprite(gameObject, "defaultBaseboard3", 0, 0, null, null);
		selfbg2.SetDimensions(307f, 157f, 1f);
		selfbg2.depth = 2;

		int tempy = 115;
		UILabel label = UICreate.createLabel(gameObject, _behavior, -150, tempy, 100, 30);
        label.effectStyle = UILabel.Effect.Outline;
        label.effectDistance = new Vector2(0.6f, 0.6f);
		label.color = new Color(0f, 1f, 0f);
		label.depth = 2;
		
		UILabel nameLabel = UICreate.createLabel(gameObject, "[u]" + _missionName + "[/u]", -105, tempy, 100, 30);
        nameLabel.effectStyle = UILabel.Effect.Outline;
        nameLabel.effectDistance = new Vector2(0.6f, 0.6f);
		nameLabel.depth = 2;
		
		int namelen = _missionName.Length;
		// Labels after the name are placed by character count: a 4-character name and "(3/5)" put
		// the count at x = -28 and the reached text at x = 17.
		UILabel numLabel = UICreate.createLabel(gameObject, _completeNum, -100 + namelen * 18, tempy, 100, 30);
        numLabel.effectStyle = UILabel.Effect.Outline;
        numLabel.effectDistance = new Vector2(0.6f, 0.6f);
		numLabel.color = new Color(0f, 1f, 0f);
		numLabel.depth = 2;
		
		int numlen = _completeNum.Length;
		UILabel reachLabel = UICreate.createLabel(gameObject, LanUtil.getValue(107514), -100 + namelen * 18 + numlen * 9, tempy, 100, 30);
		reachLabel.color = new Color(0f, 1f, 0f);
        reachLabel.effectStyle = UILabel.Effect.Outline;
        reachLabel.effectDistance = new Vector2(0.6f, 0.6f);
		reachLabel.depth = 2;
		
		// Text 107515 is formatted with the seconds left, starting at 10.
		_button = UICreate.createButton(gameObject, string.Format(LanUtil.getValue(107515), 10), 0, -110, 125, 60, 24);
		_button.effectStyle(UILabel.Effect.Outline, new Color(0.3764706f, 0.14117648f, 0f, 1f));
		_button.onClick = OnButtonClick;
		_button.setDepth(2);
	}

	private void Update()
	{
		_duration -= Time.deltaTime;
		// The float is truncated, so 10.4 s shows as 10; with _duration starting at 11, the first
		// frame already shows 10.
		int time = (int)_duration;
		
		_button.setText(string.Format(LanUtil.getValue(107515), time.ToString()));
		
		if (_duration <= 0)
		{
			OnButtonClick(null);
		}

        if (!FuBenUtil.isXianzhong()) OnButtonClick(null);
	}
	
	private void OnButtonClick(GameObject go)
	{
		// Detaching from the parent takes the popup out of the UI hierarchy at once, while Destroy
		// only completes at the end of the frame.
		transform.parent = null;
		Destroy(gameObject);
	}
	
    public void SetRewardsInfo(string doWhat, string missionName, int needNum, int finishNum, Proto80400371 msg)
    {
		_behavior = doWhat;
		_missionName = missionName;
		// For example, finishNum 3 and needNum 5 give "(3/5)".
		_completeNum = "(" + finishNum.ToString() + "/" + needNum.ToString() + ")";
        // Without a message only the texts are set, and no icons are created.
        if (msg == null) return;
		int i = 0;
		int j = 0;
		
		foreach (ProtoItem item in msg.item_set)
		{
			ToolVO vo = MoreUtil.PackVo(item.id.ToString());
            ToolImage img = UICreate.create<ToolImage>(this.gameObject, 0, 0, 0);
			img.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            img.cellType = 12;
            // Items that MoreUtil.PackVo does not resolve get the generic toolIcon 6 on a toolBG_3
            // background, showing the raw amount.
            if (vo != null) {
                vo.counts = item.amount;
                vo.bind = item.bind;
                img.Value = vo;
            }
            else {
                img.Url = UrlManager.ModuleAtlasPath("toolIcon", "6", "uiatlas");
                img.counts = item.amount;
                img.showItemCount = true;
                GameObject bgGo = new GameObject();
                UIAtlasSimpleBg bgImage = bgGo.AddComponent<UIAtlasSimpleBg>();
                bgGo.name = "bgImage";
                bgGo.layer = img.gameObject.layer;
                bgGo.transform.localScale = Vector3.one;
                bgGo.transform.localPosition = Vector3.zero;
                bgImage.transform.parent = img.gameObject.transform;
                bgImage.setSize(PackUtil.packBgSize, PackUtil.packBgSize);
                bgImage.Url = UrlManager.ModuleAtlasPath("toolIcon", "toolBG_3", "uiatlas");
                bgImage.transform.localScale = Vector3.one;
                bgImage.transform.localPosition = Vector3.zero;
                bgImage.depth = 2;
                bgImage.gameObject.SetActive(true);
            }
			img.setPackImageDepth(2);
			// Four icons per row, 73 apart; the sixth item (i = 1, j = 1) lands at (-37, -36).
			img.setLocation(-110 + i * 73, 37 + j * -73, 0);
			img.setDepth(2);
			i++;
			if (i == 4)
			{
				i = 0;
				j++;
			}
		}
    }
	
	private Button _button = null;
	private string _missionName = "";
	private string _completeNum = "";
	private string _behavior = "";
	/// <summary>
	/// Seconds until the popup closes itself.
	/// </summary>
	private float _duration = 11f;
}
