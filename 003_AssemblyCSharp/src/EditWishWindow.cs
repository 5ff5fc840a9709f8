using System.Collections;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// A text input and a send button; the wish goes out as "sEditWish" {id, wish} for the wedding
/// in id.
/// </summary>
public class EditWishWindow : Window
{
	public static long id;

	private TextArea wishInput;

	protected override void OnStart()
	{
		setSize(500, 300);
		wishInput = UICreate.createArea(content, 25, -10, 450, 150);
		wishInput.name = "wishInput";
		Button btnSend = UICreate.createButton(content, LanUtil.getValue(110243), 188, -180, 125, 60, 24);
		btnSend.name = "btnSend";
		btnSend.onClick = onSend;
	}

	private void onSend(GameObject go)
	{
		if (string.IsNullOrEmpty(wishInput.getText())) return;
		Hashtable data = new Hashtable();
		data["id"] = id;
		data["wish"] = wishInput.getText();
		AppFacade.getInstance().SendNotification("sEditWish", data);
	}
}
