using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// The play panel of CornucopiaWindow. Asks for a round, lets its items fall from their columns
/// after their time offsets and judges each one at the bowl's rim: a catch or a loss goes to the
/// server ("sCorResult"), a caught bomb or ice block goes out as "hit_boom" / "hit_ice", which
/// CornucopiaWindow hands back here. Dragging over the play area moves the bowl, except while it is
/// frozen.
/// </summary>
public class CornucopiaGameWin : BasePanel
{
	/// <summary>
	/// Local y of the bowl's rim; items start at -150 (CornucopiaUtil.GetGoodFromPool).
	/// </summary>
	private const float BOWL_Y = -520f;

	/// <summary>
	/// An item is caught when its column is at most this many columns from the bowl's column.
	/// </summary>
	private const int CATCH_COLUMNS = 2;

	/// <summary>
	/// Seconds a caught ice block keeps the bowl from moving.
	/// </summary>
	private const float ICE_TIME = 3f;

	private UIAtlasImage bowl;

	private UIAtlasImage ice;

	private UIAtlasImage boom;

	private GameObject goodsLayer;

	private GameObject dragArea;

	/// <summary>
	/// This round's items that are not judged yet; the hidden ones are still waiting for their time.
	/// </summary>
	private List<CorGood> goods = new List<CorGood>();

	private float roundTime;

	private bool isRunning;

	private bool isWaitRound;

	private bool isFrozen;

	private float bowlX;

	private int bowlColumn;

	protected override void OnStart()
	{
		this.initUI();
		// The panel is first shown once a bowl is chosen, or with a game in progress.
		if (CornucopiaUtil.isBeginGame)
		{
			this.askRound();
		}
	}

	private void initUI()
	{
		this.goodsLayer = UICreate.createGameObject(base.gameObject, 0f, 0f, 0f);
		this.goodsLayer.name = "goods";
		this.dragArea = UICreate.createGameObject(base.gameObject, (CornucopiaUtil.leftMargin + CornucopiaUtil.rightMargin) / 2f, -380f, 0f);
		this.dragArea.name = "dragArea";
		BoxCollider box = this.dragArea.AddComponent<BoxCollider>();
		box.size = new Vector3(CornucopiaUtil.rightMargin - CornucopiaUtil.leftMargin + 120f, 480f, 0f);
		UIEventListener.Get(this.dragArea).onDrag = new UIEventListener.VectorDelegate(this.onDragArea);
		this.bowl = UICreate.createUIAtlasImage(base.gameObject, "", 0, 0, 120, 100);
		this.bowl.name = "bowl";
		this.bowl.setDepth(2);
		this.ice = UICreate.createUIAtlasImage(this.bowl.gameObject, UrlManager.ModuleAtlasPath("fubenCornucopia", "ice", "uiatlas"), 0, 0, 120, 100);
		this.ice.name = "ice";
		this.ice.setDepth(4);
		this.ice.gameObject.SetActive(false);
		this.boom = UICreate.createUIAtlasImage(base.gameObject, UrlManager.ModuleAtlasPath("fubenCornucopia", "boom", "uiatlas"), 0, 0, 100, 100);
		this.boom.name = "boom";
		this.boom.setDepth(4);
		this.boom.gameObject.SetActive(false);
		this.setBowlX((CornucopiaUtil.leftMargin + CornucopiaUtil.rightMargin) / 2f);
		this.setBowlUrl();
	}

	private void setBowlUrl()
	{
		// Bowl 1 is copper, 2 silver and any other gold, as in ChooseCorItem.
		string sprite = CornucopiaUtil.bowl_type == 1 ? "copperPeng" : (CornucopiaUtil.bowl_type == 2 ? "silverPeng" : "glodPeng");
		this.bowl.Url = UrlManager.ModuleAtlasPath("fubenCornucopia", sprite, "uiatlas");
	}

	/// <summary>
	/// The bowl moves freely between the first and the last column; its column is the nearest one.
	/// </summary>
	private void setBowlX(float x)
	{
		float width = (CornucopiaUtil.rightMargin - CornucopiaUtil.leftMargin) / CornucopiaUtil.geCounts;
		this.bowlX = Mathf.Clamp(x, CornucopiaUtil.leftMargin, CornucopiaUtil.leftMargin + width * (CornucopiaUtil.geCounts - 1));
		this.bowlColumn = Mathf.RoundToInt((this.bowlX - CornucopiaUtil.leftMargin) / width);
		this.bowl.setLocation(this.bowlX, BOWL_Y, 0f);
	}

	private void onDragArea(GameObject go, Vector2 delta)
	{
		if (this.isFrozen || !this.isRunning)
		{
			return;
		}
		this.setBowlX(this.bowlX + delta.x);
	}

	private void askRound()
	{
		if (this.isWaitRound || this.isRunning)
		{
			return;
		}
		this.isWaitRound = true;
		AppFacade.getInstance().SendNotification("sBeginGameCor");
	}

	/// <summary>
	/// After every progress or result reply (not on game over): a round the server ends drops the
	/// items left and asks for the next one.
	/// </summary>
	public void rCorInfo()
	{
		if (this.bowl == null)
		{
			return;
		}
		this.setBowlUrl();
		if (CornucopiaUtil.round_over && this.isRunning)
		{
			this.clearGoods();
			this.isRunning = false;
		}
		if (!this.isRunning && CornucopiaUtil.isBeginGame)
		{
			this.askRound();
		}
	}

	public void rGoodsInfo(List<CorVo> data)
	{
		this.clearGoods();
		for (int i = 0; i < data.Count; i++)
		{
			CorGood good = CornucopiaUtil.GetGoodFromPool(data[i], this.goodsLayer);
			good.gameObject.SetActive(false);
			this.goods.Add(good);
		}
		this.roundTime = 0f;
		this.isWaitRound = false;
		this.isRunning = true;
	}

	public override void onFrame()
	{
		if (!this.isRunning)
		{
			return;
		}
		this.roundTime += Time.deltaTime;
		for (int i = this.goods.Count - 1; i >= 0; i--)
		{
			CorGood good = this.goods[i];
			if (!good.gameObject.activeSelf)
			{
				if (this.roundTime * 1000f < good.data.time)
				{
					continue;
				}
				good.gameObject.SetActive(true);
			}
			Vector3 pos = good.transform.localPosition;
			pos.y -= good.data.speed * Time.deltaTime;
			good.transform.localPosition = pos;
			if (pos.y <= BOWL_Y)
			{
				this.goods.RemoveAt(i);
				this.judge(good);
			}
		}
	}

	/// <summary>
	/// The item's bowl_x still holds its own column here; it is replaced by the bowl's column for
	/// the server.
	/// </summary>
	private void judge(CorGood good)
	{
		CorVo vo = good.data;
		Vector3 pos = good.transform.localPosition;
		CornucopiaUtil.AddToPool(good);
		vo.result = Mathf.Abs(vo.bowl_x - this.bowlColumn) <= CATCH_COLUMNS;
		vo.bowl_x = this.bowlColumn;
		AppFacade.getInstance().SendNotification("sCorResult", vo);
		if (!vo.result)
		{
			return;
		}
		int kind = CorGood.baseType(vo.type);
		if (kind == CornucopiaUtil.BOOM)
		{
			AppFacade.getInstance().SendNotification("hit_boom", pos);
		}
		else if (kind == CornucopiaUtil.SNOW)
		{
			AppFacade.getInstance().SendNotification("hit_ice", pos);
		}
		else if (kind == CornucopiaUtil.LIFE)
		{
			CornucopiaUtil.showNumberImage(pos, vo.value, "+", "p");
		}
		else if (kind == CornucopiaUtil.BINDGOLD)
		{
			CornucopiaUtil.showNumberImage(pos, vo.value, "+", "k");
			CornucopiaUtil.getLight(pos, 1);
		}
		else if (kind == CornucopiaUtil.COPPER10 || kind == CornucopiaUtil.COPPER20)
		{
			CornucopiaUtil.showNumberImage(pos, vo.value, "+", "a");
			CornucopiaUtil.getLight(pos, 2);
		}
		else
		{
			CornucopiaUtil.showNumberImage(pos, vo.value, "+", "a");
			CornucopiaUtil.getLight(pos, 3);
		}
	}

	public void hitBoom(Vector3 pos)
	{
		this.boom.setLocation(pos.x, pos.y, 0f);
		this.boom.gameObject.SetActive(true);
		base.Invoke("hideBoom", 0.5f);
	}

	private void hideBoom()
	{
		if (this.boom != null)
		{
			this.boom.gameObject.SetActive(false);
		}
	}

	public void hitIce(Vector3 pos)
	{
		this.isFrozen = true;
		this.ice.gameObject.SetActive(true);
		base.CancelInvoke("onIceEnd");
		base.Invoke("onIceEnd", ICE_TIME);
	}

	private void onIceEnd()
	{
		AppFacade.getInstance().SendNotification("un_hit_ice", this.bowl.transform.localPosition);
	}

	public void unHitIce(Vector3 pos)
	{
		this.isFrozen = false;
		this.ice.gameObject.SetActive(false);
	}

	private void clearGoods()
	{
		for (int i = 0; i < this.goods.Count; i++)
		{
			CornucopiaUtil.AddToPool(this.goods[i]);
		}
		this.goods.Clear();
	}

	/// <summary>
	/// Game over: nothing falls any more and no round is asked for, so closing the window needs no
	/// confirmation.
	/// </summary>
	public void stopGame()
	{
		base.CancelInvoke();
		this.clearGoods();
		this.isRunning = false;
		this.isWaitRound = false;
		if (this.ice != null)
		{
			this.unHitIce(Vector3.zero);
		}
		CornucopiaUtil.isBeginGame = false;
	}

	public void rStopGame()
	{
		this.stopGame();
	}

	/// <summary>
	/// The items go back to the pool, where CornucopiaUtil.disposeAllCorGoods disposes them.
	/// </summary>
	public override void dispose()
	{
		base.CancelInvoke();
		this.clearGoods();
		if (this.bowl != null)
		{
			this.ice.Clean();
			this.bowl.Clean();
			this.boom.Clean();
			this.ice = null;
			this.bowl = null;
			this.boom = null;
		}
		base.dispose();
	}
}
