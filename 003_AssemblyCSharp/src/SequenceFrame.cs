/*
 * Plays a sprite-sheet animation. Start scales the texture to one cell (1/colCount by 1/rowCount),
 * and Update steps the offset along the columns at fps frames per second. It writes to mat when
 * set, otherwise to the renderer's material. With playAll the row also advances at each column
 * wrap; otherwise it stays on curRow, which play sets from animationDic. With isLoop false it
 * freezes after the last column, without drawing the wrap.
 */
using UnityEngine;
using System.Collections.Generic;

public class SequenceFrame : MonoBehaviour
{
	public int rowCount = 3;   //行数
	public int colCount = 4;
	public int fps = 3;        //播放速度
	public bool isLoop = true; //是否循环
	public Material mat;
	public bool playAll = false;    //是否播放全部帧
	public Dictionary<string, int> animationDic = new Dictionary<string, int>();
	
	private float curTime = 0f; 
	private float lastTime = 0f;
	private int curRow = 0;   //纵坐标
	private int curCol = 0;
	private bool isEnd = false;
	
	void Start ()
	{ 
		if (mat != null)
		{
			mat.SetTextureScale("_MainTex",new Vector2(1f/colCount , 1f/rowCount));
			mat.SetTextureOffset("_MainTex",new Vector2(0f , 0f));
		}else{
			renderer.material.SetTextureScale("_MainTex",new Vector2(1f/colCount , 1f/rowCount));
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0f , 0f));
		}

	}
	
	void Update () 
	{
		if (isEnd) return;
		// curTime only grows on frames that do not step, so with fps 3 a step happens about every
		// third of a second plus one frame.
		if (curTime >= lastTime + 1f/fps)
		{
			curCol ++;
			if (curCol >= colCount)
			{
				curCol = 0;
				if (!isLoop)
				{
					isEnd = true;
					return;
				}
				if (playAll)
				{
					curRow ++;
					if (curRow >= rowCount) curRow = 0;
				}
			}
			if (mat != null) mat.SetTextureOffset("_MainTex",new Vector2(curCol*1f/colCount ,curRow*1f/rowCount ));
			else renderer.material.SetTextureOffset("_MainTex",new Vector2(curCol*1f/colCount ,curRow*1f/rowCount ));
			lastTime = curTime;
		}else
		{
			curTime += Time.deltaTime;
		}
	}
		
	/// <summary>
	/// The Dictionary indexer throws if the name is not in animationDic.
	/// </summary>
	public void play(string name)
	{
		curRow = animationDic[name];
	}
}
