/*
 * Converts an NGUI press held for time seconds, with the pointer nearly still, into
 * onLongPress(true), and sends onLongPress(false) when that press ends.
 */
using UnityEngine;

public class ScreenLongPress : MonoBehaviour {

	public float time=0.5f;
	private bool isPressing;
	private float drapTIme;
	private Vector3 mousePosition;
	void OnPress (bool isPressed) {
		isPressing=isPressed;
		if(this.enabled&&isPressing){
			drapTIme=0;
			mousePosition=Input.mousePosition;
		}else{
			if(isLongPressing){
				isLongPressing=false;
				SendMessage("onLongPress",false,SendMessageOptions.DontRequireReceiver);
			}
		}		
	}	
	private bool isLongPressing=false;
	void Update () {
		if(isPressing){
			drapTIme+=Time.deltaTime;	
		}
		if(isPressing&&drapTIme>=time){
			// The pointer must stay within 10 pixels of where the press began. Otherwise the check
			// repeats every frame until release.
			if(Vector3.Distance(mousePosition,Input.mousePosition)<10){
				isLongPressing=true;
				drapTIme=0;
				mousePosition=Vector3.zero;
				isPressing=false;
				SendMessage("onLongPress",true,SendMessageOptions.DontRequireReceiver);	
			}
		}
	}
}
