/*
 * Pairs an event type string with an arbitrary data object.
 */
namespace  ty.game.events
{
	using System;
	using UnityEngine;
	
	public class UIEvent
	{
		public string type;
		public System.Object data;
		public UIEvent(string type, System.Object data){
			this.type = type;
			this.data = data;
		}
		
	}
}
