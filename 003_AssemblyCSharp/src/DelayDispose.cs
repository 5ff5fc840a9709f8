/*
 * On start, reads the role id from the GameObject's name, finds that thing, and attaches an effect
 * to it.
 */
using UnityEngine;
using AssemblyCSharp;

public class DelayDispose : MonoBehaviour
{
	private ThingPlayer thing;
	
	private void Start()
	{
		// The GameObject name must be a numeric role id, or long.Parse throws.
		long roleId = long.Parse(gameObject.name);
		thing = ThingUtil.getThingById(roleId);
		var go = UICreate.createEffect(thing.self, UrlManager.ModelPath("505000002EF","effects"));
		go.transform.localRotation = new Quaternion(0,0,0,0);
	}
}
