/*
 * Hangs a speech bubble under the thing's name label, or on its root when no label is found. It
 * then counts time down once per TimeManager call and destroys the bubble at zero. Set text, ID
 * and time before Init. Init does nothing when the thing or its object is missing.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Speech bubble over the name of thing ID, showing text for time seconds.
/// </summary>
public class SpeakPanel
{
	public string text;
	public long ID;
	public int time;

	private GameObject speakObj;

	public void Init()
	{
		ThingPlayer thing = ThingUtil.getThingById(ID);
		if (thing == null || thing.self == null) return;
		Transform nameLabel = thing.self.transform.Find("root/name/Label");
		speakObj = UICreate.createGameObject(nameLabel != null ? nameLabel.gameObject : thing.self, 50, -222, 0);
		speakObj.name = "speak";
		speakObj.AddComponent<UIPanel>().depth = 2;
		UISprite bg = UICreate.createUISprite(speakObj, "chat_roleFunc_bg", 50, 280, null, null, 0);
		bg.transform.localScale = new Vector3(1, -1, 1);
		bg.SetDimensions(260, 75);
		UILabel label = UICreate.createNormalLabel(speakObj, string.Format("[000000]{0}[-]", text), -70, 295, 250, 50, 20, (int)UILabel.Alignment.Left);
		label.depth = 3;
		TimeManager.add(onSec);
	}

	private void onSec()
	{
		// A time of 3 removes the bubble on the third call. A time of 0 or less removes it on the
		// first call.
		if (--time > 0) return;
		TimeManager.remove(onSec);
		if (speakObj != null) Object.Destroy(speakObj);
		speakObj = null;
	}
}
