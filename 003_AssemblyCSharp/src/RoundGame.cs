/*
 * A clickable object that decrements the shared Globle.lastNum once per instance and reveals
 * gbText with a random NumArray value.
 */
using System;
using UnityEngine;

public class RoundGame : MonoBehaviour {
	public GameObject gbText;
	public GameObject zhezhao;
	void Start () {
	
	}
	
	void Update () {
	
	}
	public bool isClick=false;
	/// <summary>
	/// Range(0,10) picks each slot equally, so 4 appears 4 times in 10 and 1 once.
	/// </summary>
	int[] NumArray = new int[]{1,2,2,3,3,3,4,4,4,4};
	private void DoHello(){	
		gbText.SetActiveRecursively(true);
		gbText.GetComponent<UILabel>().text=NumArray[UnityEngine.Random.Range(0,10)].ToString()+"等奖";
		this.gameObject.SetActiveRecursively(false);
		if(Globle.lastNum==0){
			Globle.gameOver=true;
		}
	}
	void OnClick()
	{
		if(!isClick){
			if(Globle.lastNum==1)
			{
				zhezhao.gameObject.SetActiveRecursively(true);
				
			}
			Globle.lastNum--;
			isClick=true;
		}
	}
}
