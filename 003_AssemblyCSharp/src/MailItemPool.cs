/*
 * Recycles mail row GameObjects. getMailPrefabs hands out a pooled row or builds a new one
 * carrying MailItemPrb, and PoolObject deactivates a row and parks it under a shared container.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;
public class MailItemPool : MonoBehaviour {
	public static bool isHaveCreate=false;
	public GameObject Mail;
	public static MailItemPool instance;
	public static MailItemPrb MailPrefabs;
	
	private static List<GameObject> pooledObjects = null;
	
	protected static GameObject containerObject = null;
	/// <summary>
	/// The first call creates the container under the window UI object; PoolObject depends on that
	/// call having run.
	/// </summary>
	public static GameObject getMailPrefabs(){
		if(pooledObjects==null){
			isHaveCreate=true;
			containerObject = new GameObject("MailItemPool");
			containerObject.transform.parent = DataUtils.getWindowUIGo.transform;
			pooledObjects = new List<GameObject>();
		}
		if(pooledObjects.Count > 0){
			GameObject temp = pooledObjects[0];
			pooledObjects.RemoveAt(0);
			temp.transform.parent=null;
			temp.SetActive(true);
			return temp;
		}else{
			GameObject t=new GameObject();
			MailPrefabs=t.AddComponent<MailItemPrb>();
			return MailPrefabs.gameObject;
		}
	}
	public static void PoolObject(GameObject obj){
		obj.SetActive(false);
		obj.transform.parent = containerObject.transform;
		pooledObjects.Add(obj);
	}
	
}
