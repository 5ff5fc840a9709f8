/*
 * Base MonoBehaviour for faction tab panels: Start calls createChildren, which resets local scale
 * to one, and init, dispose, clean and the title getters are empty defaults for subclasses.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class FactionBasePanel:MonoBehaviour,ITabbed
	{
		public bool isInitOver=false;
		void Start () {
			createChildren();
		}
		protected virtual void createChildren(){
			gameObject.transform.localScale=Vector3.one;
		}
		public virtual void init(){}
		public virtual void dispose(){}
		public virtual bool isCreated(){return true;}
		
		
		public virtual string getTitle() {
			return "";
		}
		
		public virtual string getEnglishTitle() {
			return "";
		}
		
		public virtual void clean() {
		}
	}
}
