/*
 * Abstract base giving a default size of 125 by 60 and its own GameObject as owner.
 */
using UnityEngine;

public abstract class NewBieButton : MonoBehaviour,INewBieButton {

	public virtual int width {
		get { return 125;}
		set {}
	}

	public virtual int height {
		get { return 60; }
		set { }
	}

	public virtual GameObject owner {
		get { return gameObject; }
	}

}
