/*
 * Runs a picture-swap puzzle for a treasure map in a single window. callShow creates the window
 * once, shows it and passes a Hashtable with the keys id, counts, state, px and py. setData lays
 * out the tiles; when counts is 6 it uses a three-column grid of "high" images, otherwise a
 * two-column grid of "low" images. With state 1 the tile positions are shuffled; with any other
 * state the puzzle is marked done and the target coordinates are shown. The player taps two
 * neighbouring tiles to swap them, and checkDone sends "sFinishTreasureMap" once every tile is in
 * its home slot. The path button moves the player to px,py in scene 10300.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
public class TreasureMapWindow:Window
{
	private static TreasureMapWindow instance;
	private UILabel tipLabel;
	private Button pathBtn;
	private UILabel pathLabel;

	/// <summary>
	/// Tile sizes for the six-tile (isNine) and four-tile layouts; the 1-pixel gaps below separate
	/// the tiles.
	/// </summary>
	private int ninePicWidth = 185;
	private int ninePicHeight = 204;
	private int fourPicWidth = 278;
	private int fourPicHeight = 204;
	private bool isNine = false;
	private int widthGap = 1;
	private int heightGap = 1;
	/// <summary>
	/// Once this is true, tile clicks are ignored until setData is called again with state 1.
	/// </summary>
	private bool isDone = false;

	private Image firstImage = null;
	private Image secondImage = null;
	private List<Image> imageList = null;

	private UIAtlasSimpleBg titleLabel;
	private UIAtlasSimpleBg winbg;
	private UIAtlasSimpleBg geBg;

	/// <summary>
	/// Target coordinates from the table, shown in the label and used by the path button.
	/// </summary>
	private int currentPx = 0;
	private int currentPy = 0;

	/// <summary>
	/// Keeps the last table so initUI can apply it if callShow ran before the widgets existed.
	/// </summary>
	private Hashtable _data;
	private bool isBeigin = false;

	public TreasureMapWindow()
	{
	}

	protected override void OnStart()
	{
		// imageList must exist before initUI, because initUI calls setData, which loops over it.
		imageList = new List<Image>();
		setWidgetsAreStatic(false);
		initUI();
	}
	
	protected void initUI()
	{
		setSize(974,535);
		winbg = UICreate.createUIAtlasSimpleBg(imageContain.gameObject, UrlManager.ModuleAtlasPath("treasureMap", "treasureMapBg", "uiatlas"), 405, -279, 751, 434, 0.1f);
		pathLabel = UICreate.createLabel(content, "label", 0,0, 100, 30, 20 );
		pathLabel.depth = NGUITools.CalculateNextDepth( content);
		pathLabel.name = "pathLabel";
		pathLabel.text = "";
		pathLabel.pivot = UIWidget.Pivot.TopLeft;
		pathLabel.lineWidth = 130;
		pathLabel.transform.localPosition = new Vector3(625,-245,0);
		pathLabel.gameObject.SetActive(false);
		pathLabel.depth = 1;
		pathBtn = UICreate.createButton( content, "button", 0,0,125,60, 24 );
		pathBtn.setText(LanUtil.getValue(107485));
		pathBtn.setLocation(698,-353,0);
		pathBtn.setSize(100,40);
		pathBtn.name = "pathBtn";
		pathBtn.gameObject.SetActive(false);
		pathBtn.onClick = this.onPathBtnClick;
		pathBtn.setDepth(1);
		setData(_data);
	}

	/// <summary>
	/// Shows the coordinates label and the path button, then hands px,py to
	/// FactionUtil.checkTreasure. It runs when a map arrives already done.
	/// </summary>
	private void ondoneBtnBtnClick(GameObject btn)
	{
		pathLabel.gameObject.SetActive(true);
		pathBtn.gameObject.SetActive(true);
		pathLabel.text = string.Format(LanUtil.getValue(107486),currentPx,currentPy);


		FactionUtil.isFinishTreasureShowEffect = true;
		FactionUtil.checkTreasure(currentPx,currentPy);
	}

	private void onDigBtnClick(GameObject btn)
	{
	}

	private void onPathBtnClick(GameObject btn)
	{
		BaseVo vo = new BaseVo();
		vo.posX = currentPx;
		vo.posY = currentPy;
		vo.sceneId = 10300;
		WorldMapUtil.endVo = vo;
		// Already in scene 10300 means a direct move to the spot; otherwise the player first heads
		// for that scene's special exit point, and the target stays in WorldMapUtil.endVo.
		if(PlayerData.getInstance().data.sceneId == vo.sceneId)
		{
			WorldMapUtil.move(WorldMapUtil.endVo);
		}
		else
		{
			WorldMapUtil.move(WorldMapUtil.getSpecialExitPoint(vo.sceneId));
		}
	}

	public void setData(Hashtable table)
	{
		int mapId = (int)table["id"];
		int counts = (int)table["counts"];
		int state = (int)table["state"];
		currentPx = (int)table["px"];
		currentPy = (int)table["py"];
		// Tiles from an earlier map are destroyed and any selection is cleared before the new
		// layout is built.
		foreach(Image old in imageList)
		{
			if(old != null) UnityEngine.Object.Destroy(old.gameObject);
		}
		imageList.Clear();
		firstImage = null;
		secondImage = null;
		if(state == 1)
		{
			isDone = false;
			isBeigin = true;
		}
		else
		{
			// Any state other than 1 shows the puzzle as solved: tiles are placed in order and
			// cannot be clicked.
			done();
			ondoneBtnBtnClick(null);
			isBeigin = false;
		}
		//6、和4格 背景
		isNine = counts == 6;
		// isNine is true only when counts is 6.
		if(isNine)
		{
			if(geBg == null)
			{
				geBg = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("treasureMap", "sixGeBg", "uiatlas"), 319, -279, 561, 413);
			}
		}
		else
		{
			if(geBg == null)
			{
				geBg = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("treasureMap", "fourGeBg", "uiatlas"), 319, -279, 561, 413);
			}
		}
		// posList[i-1] is the home slot of tile i, in row-major order.
		List<Vector2> posList = new List<Vector2>();
		for(int i = 1; i <= counts; i ++)
		{
			posList.Add(getPosByIndex(i));
		}

		if(isBeigin)
		{
			// Random.Range with ints leaves out the upper bound, so the picks run from 0 to l-2.
			// The last entry, slot 1's position after the reverse, is never swapped, so tile
			// "counts" always starts in slot 1.
			posList.Reverse();
			int l = posList.Count;
			for(int i = 0;i < 10; i ++)
			{
				int first = UnityEngine.Random.Range(0, l-1);
				int second = UnityEngine.Random.Range(0, l-1);
				posList = getRandom(first,second,posList);
			}
		}

		// Tile i loads image i.png from the map's folder and is placed at posList[i-1], which is
		// its home slot when nothing was shuffled.
		for(int i = 1; i <= counts;i ++)
		{
			string url = "";
			if(isNine)
			{
				url = UrlManager.GetImagesPath("faction/treasureMap/high/"+mapId+"/"+i+".png");
			}
			else
			{
				url = UrlManager.GetImagesPath("faction/treasureMap/low/"+mapId+"/"+i+".png");
			}
			Image image = UICreate.createImage(content,url, 0,-10,isNine?ninePicWidth:fourPicWidth,isNine?ninePicHeight:fourPicHeight);
			image.setPivot(UIWidget.Pivot.Left);
			image.setLocation((int)posList[i-1].x,(int)posList[i-1].y,0);
			image.onClick = this.onHeadImageClick;
			// Tiles are named mapId-index, for example 3-2 for tile 2 of map 3.
			image.name = mapId+"-"+i;
			imageList.Add(image);
		}
	}

	/// <summary>
	/// Turns a 1-based slot into grid coordinates. Example with six tiles, slot 5: column 4%3=1
	/// gives x=179+186=365, and row 4/3=1 gives y=-126-205=-331.
	/// </summary>
	private Vector2 getPosByIndex(int index)
	{
		Vector2 pos = new Vector2();
		int num = isNine?3:2;
		pos.x =179+(index-1)%num*((isNine?ninePicWidth:fourPicWidth)+widthGap);
		pos.y = -126 - (index-1)/num*((isNine?ninePicHeight:fourPicHeight)+heightGap);
		return pos;
	}

	private List<Vector2> getRandom(int beginIndex,int endIndex,List<Vector2> pos)
	{
		// Picking the same index twice leaves the list unchanged.
		if(beginIndex.Equals(endIndex)) return pos;
		Vector2 firstPos = pos[beginIndex];
		Vector2 secondPos = pos[endIndex];
		pos[beginIndex] = secondPos;
		pos[endIndex] = firstPos;
		return pos;
	}

	private void onHeadImageClick(GameObject image)
	{
		if(isDone) return;
		Image im = image.GetComponent<Image>();
		// Tapping the selected tile again clears the selection; the first tap highlights a tile
		// and the second tap tries the swap.
		if(firstImage != null && firstImage == im)
		{
			clear();
		}
		else if(firstImage == null)
		{
			firstImage = im;
			FactionUtil.showLightBg(im.gameObject,true,0,0,-1,(isNine?ninePicWidth:fourPicWidth)+20,(isNine?ninePicHeight:fourPicHeight)+20,2);
		}
		else if(secondImage == null)
		{
			secondImage = im;
			swapPicPos();
		}
	}

	private void swapPicPos()
	{
		if(firstImage != null && secondImage != null)
		{
			// A refused swap clears both picks and shows text 107487.
			if(!canSwap())
			{
				clear();
				OperateAlert.getInstance().show(LanUtil.getValue(107487));
				return;
			}
			Vector3 firstPos = firstImage.transform.localPosition;
			Vector3 secondPos = secondImage.transform.localPosition;
			firstImage.setLocation(secondPos.x,secondPos.y,secondPos.z);
			secondImage.setLocation(firstPos.x,firstPos.y,firstPos.z);

			// The win check runs after the tiles have moved and before the selection is cleared.
			checkDone();
			clear();
		}
	}

	private void checkDone()
	{
		// imageList keeps tile order, so tile i+1 must sit at getPosByIndex(i+1). The loop stops
		// at the first tile out of place, and positions are compared as truncated ints.
		int count = imageList.Count;
		Image temp = null;
		int rightCount = 0;
		for(int i = 0;i < count;i ++)
		{
			Vector3 v = getPosByIndex(i+1);
			temp = imageList[i];
			if((int)v.x == (int)temp.transform.localPosition.x && (int)v.y == (int)temp.transform.localPosition.y)
			{
				rightCount ++;
			}
			else
			{
				break;
			}
		}
		if(rightCount == count)
		{
			//完成了
			OperateAlert.getInstance().show(LanUtil.getValue(107488));

			// The server is told the puzzle is finished, and done() then locks the tiles.
			AppFacade.getInstance().SendNotification("sFinishTreasureMap");
			done();
		}
	}

	private void done()
	{
		isDone = true;
		isBeigin = false;
	}

	/// <summary>
	/// Two tiles can swap when they line up within 10 pixels on one axis and are less than 1.5
	/// tiles apart on the other. Example with six tiles: vertical neighbours are 205 apart, under
	/// the 306 limit, while tiles two rows apart (410) are refused.
	/// </summary>
	private bool canSwap()
	{
		Vector3 firstPos = firstImage.transform.localPosition;
		Vector3 secondPos = secondImage.transform.localPosition;
		if(DataUtils.absFloat(firstPos.x- secondPos.x)<10&&DataUtils.absFloat(firstPos.y-secondPos.y)<(isNine?ninePicHeight*1.5:fourPicHeight*1.5))
		{
			return true;
		}
		else if(DataUtils.absFloat(firstPos.y- secondPos.y)<10 && DataUtils.absFloat(firstPos.x-secondPos.x)<(isNine?ninePicWidth*1.5:fourPicWidth*1.5))
		{
			return true;
		}
		return false;
	}

	private void clear()
	{
		firstImage = null;
		secondImage = null;
		// Hides the highlight on the window content after a swap or deselect.
		FactionUtil.showLightBg(content,false,0,0,0,200,200,0);
	}

	public static void callShow(Hashtable data)
	{
		if(instance == null)
		{
			GameObject obj = new GameObject();
			instance = obj.AddComponent<TreasureMapWindow>();
			obj.name = "TreasureMapWindow";
			obj.transform.localPosition = new Vector3(0,0,-5);
		}
		instance.gameObject.SetActive(true);
		instance.show();
		// content is null until OnStart has run. In that case only _data is stored, and initUI
		// applies it when the widgets are built.
		if(instance.content != null)
		{
			instance.setData(data);
		}
		instance._data = data;
	}

	public static void dispose()
	{
		instance.destroy();
	}

	public override void destroy()
	{
		base.destroy();
	}

	/// <summary>
	/// Hiding deactivates the window but keeps the instance, so the next callShow reuses it.
	/// </summary>
	public static void hide()
	{
		instance.gameObject.SetActive(false);
	}
}
