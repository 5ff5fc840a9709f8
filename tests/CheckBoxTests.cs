using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game's CheckBox as UICreate makes it, clicked as NGUI's camera does.
public class CheckBoxTests
{
	static CheckBox Create(GameObject parent, string group, List<string> heard)
	{
		CheckBox box = UICreate.createCheckBox(parent, "box");
		box.groupName = group;
		box.onSelect = delegate (CheckBox b, bool state) { heard.Add(b.name + ":" + state); };
		return box;
	}

	static float Mark(CheckBox box)
	{
		return box.transform.Find("Checkmark").GetComponent<UISprite>().alpha;
	}

	[Fact]
	public void BoxesOfAGroupActAsRadioButtons()
	{
		PlayerLoop.Reset();
		MyUISettings.atlas = new GameObject("iconantlas1").AddComponent<UIAtlas>();
		GameObject parent = new GameObject("panel");
		List<string> heard = new List<string>();
		CheckBox a = Create(parent, "testGroup", heard);
		a.name = "a";
		CheckBox b = Create(parent, "testGroup", heard);
		b.name = "b";
		PlayerLoop.RunFrame(); // Start makes the sprites and the NGUI checkbox

		UICamera.Notify(a.gameObject, "OnClick", null);
		Assert.True(a.Selected);
		Assert.Equal(1f, Mark(a));

		UICamera.Notify(b.gameObject, "OnClick", null);
		Assert.True(b.Selected);
		Assert.False(a.Selected);
		Assert.Equal(0f, Mark(a));

		UICamera.Notify(b.gameObject, "OnClick", null); // a click in a group never unselects
		Assert.True(b.Selected);
		Assert.Equal(new[] { "a:True", "b:True", "b:True" }, heard);
	}
}
