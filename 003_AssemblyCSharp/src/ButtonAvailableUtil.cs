/*
 * Wraps the Button on this GameObject so a click runs its original handler and then ignores
 * further clicks for 0.4 seconds.
 */
using UnityEngine;

public class ButtonAvailableUtil : MonoBehaviour {
	/// <summary>
	/// Static, so one click blocks every wrapped button until restored.
	/// </summary>
	private static bool btnAvailable = true;

	private UIEventListener.VoidDelegate onClick;

	void Start () {
		Button btn = gameObject.GetComponent<Button>();
		if (btn != null) {
			onClick = btn.onClick;
			btn.onClick = tryClickBtn;
		}
	}

	void tryClickBtn(GameObject go) {
		if (btnAvailable && onClick != null) {
			onClick(go);
			btnAvailable = false;
			Invoke("restoreBtn", 0.4f);
		}
	}

	void restoreBtn() {
		btnAvailable = true;
	}
	
	void OnDestroy() {
		btnAvailable = true;
	}
}
