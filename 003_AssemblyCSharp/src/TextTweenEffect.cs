/*
 * Shows floating combat numbers over characters. beginTween creates a FightNumberEffect, picks its
 * style from the hit type, and starts iTween scale and move tweens. It then records the effect in
 * proList with a frame countdown. One FrameTimerManager tick, onMove, counts every entry down and
 * releases each expired one, then stops itself when the list is empty. destroy releases everything
 * at once, and TextTweenDefine holds the type codes and sprite prefix tables.
 */
using System;
using UnityEngine;
using AssemblyCSharp;
using System.Collections;
using System.Collections.Generic;

public struct TextTweenDefine
{
	/// <summary>
	/// Number of onMove ticks a number stays before it is released.
	/// </summary>
	public const int NORMALDELAY = 35;
	/**一百分数*/
	public const float HUNDRED_POINT = 1f;
	
	public const string S_BAOJI = "baoji";
	public const string S_HUIFU = "huifu";
	public const string S_SHANBI = "shanbi";
	public const string S_XingYun = "xingyun";
	public const string S_RENXING = "renxing";
	public const string S_ATTACK = "attack";
	public const string S_DEFENCE = "defence";
	public const string S_LIFE = "life";

	/// <summary>
	/// Hit type codes matched by beginTween's switch.
	/// </summary>
	public const int SimpleAttack = 0;
	public const int SkillAttack = 1;
	public const int BaoAttrack = 2;
	public const int Dodge = 3;
	public const int PetAttack = 4;
	public const int MyHeart = 5;
	public const int AddHp = 6;
	public const int XingYun = 7;
	public const int XiShou = 8;

	/// <summary>
	/// These tables have eight entries each, one per code from SimpleAttack through XingYun.
	/// </summary>
	public static string[] spriteType = new string[]{"y","y","r","d","n","d","g","l"};
	public static string[] spriteAdd = new string[]{"y+","y+","r+","d+" ,"n+","d+","g+","l+"};
	public static string[] spriteMinus = new string[]{"y-","y-","r-","d-" ,"n-","d-","g-","l-"};
}

/***
 ***采用ITween插件
 ***/
public class TextTweenEffect
{
	public Vector3 NORMAL_SIZE=new Vector3(1.1f,1.1f,1.1f);
	public Vector3 MIDDLE_SIZE=new Vector3(1.1f,1.1f,1.1f);
	public Vector3 BIG_SIZE=Vector3.one;
	
	/// <summary>
	/// One shared MoveTo argument table reused on every call; only its oncompletetarget entry
	/// changes per number.
	/// </summary>
	private Hashtable NOT_CRTICAL_ARGS=new Hashtable();
	public List<HeadTextStruct> proList=new List<HeadTextStruct>();
	
	private int proFrame;
	private float lastTime=0;
	
	/// <summary>
	/// The x scale of the source object, divided out so numbers show the same size whatever that
	/// object's scale.
	/// </summary>
	private float thingScale;
	Vector3 imgScale;
	
	Vector3 timeOutVec3=new Vector3(-150,0,0);
	
	public TextTweenEffect()
	{
		// Numbers move in local space to x = -350 over one second with easeOutCirc.
		NOT_CRTICAL_ARGS.Add("time",1f);	 
		NOT_CRTICAL_ARGS.Add("islocal",true);
		NOT_CRTICAL_ARGS.Add("easeType", iTween.EaseType.easeOutCirc);
		NOT_CRTICAL_ARGS.Add("position",new Vector3(-350,0,0));
	}
	
	public void beginTween(GameObject go,Transform parent,long id,Vector2 point,int type,int num,string petskillName=null,long attackId=0)
	{
		thingScale=go.transform.localScale.x * TextTweenDefine.HUNDRED_POINT;
		
		FightNumberEffect image=UICreate.createByType(go);
		// On a failed create nothing is registered and no timer starts.
		if(image==null) return;//实例化失败

		proFrame=TextTweenDefine.NORMALDELAY;
		image.transform.parent=parent;
		image.transform.rotation=Direction2D.TITLE_RATATION;
		imgScale=NORMAL_SIZE;
		image.transform.localPosition=new Vector3(0,-0.01f,-100);
		image.gameObject.transform.localScale = Vector3.one * TextTweenDefine.HUNDRED_POINT;

		//任性的小伙伴继续发飙，之后攻击的数值也是小伙伴发挥
		if (attackId != 0 && attackId == PlayerData.getInstance().data.petId) {
			// An attackId of 0 never matches, so only a real pet id switches the style to
			// PetAttack.
			type = TextTweenDefine.PetAttack;
		}

		// Damage values are shown negated. For SkillAttack, BaoAttrack, PetAttack and XingYun, a
		// number on the player's own role uses style 5 instead of the type's own style.
		switch(type)
		{
		case TextTweenDefine.SkillAttack:
			imgScale=MIDDLE_SIZE;
			if(id == PlayerData.getInstance().data.roleId)
				image.alert(-num,5);
			else
				image.alert(-num,1);
			proFrame=TextTweenDefine.NORMALDELAY;
			break;
		case TextTweenDefine.BaoAttrack:
			imgScale=MIDDLE_SIZE;
			if(id == PlayerData.getInstance().data.roleId)
				image.alert(-num,5);
			else
				image.alert(-num,2);
			proFrame=TextTweenDefine.NORMALDELAY;
			break;
		case TextTweenDefine.Dodge:
			imgScale=MIDDLE_SIZE;
			proFrame=TextTweenDefine.NORMALDELAY;
			image.alert(0,3);
			proFrame=TextTweenDefine.NORMALDELAY;
			break;
		case TextTweenDefine.PetAttack:
			imgScale=MIDDLE_SIZE;
			if(id == PlayerData.getInstance().data.roleId)
				image.alert(-num,5);
			else
				image.alert(-num,4);
			proFrame=TextTweenDefine.NORMALDELAY;
			break;
		case TextTweenDefine.AddHp:
			imgScale=MIDDLE_SIZE;
			image.alert(-num,6);
			proFrame=TextTweenDefine.NORMALDELAY;
			break;
		case TextTweenDefine.XingYun:
			imgScale=MIDDLE_SIZE;
			if(id == PlayerData.getInstance().data.roleId)
				image.alert(-num,5);
			else
				image.alert(-num,7);
			proFrame=TextTweenDefine.NORMALDELAY;
			break;
		case TextTweenDefine.XiShou:
			// XiShou keeps NORMAL_SIZE and the default lifetime, and picks a yellow or grey sprite
			// by whether the id is the player's role.
			image.alert(0,8, id == PlayerData.getInstance().data.roleId ? "xishou_yellow":"xishou_grey");
			break;
		// SimpleAttack, MyHeart and unknown types show nothing; the created image is released
		// at once.
		default:
			image.returnPool();
			UICreate.destroyByType<FightNumberEffect>(image);
			return;
		}
		// For example, MIDDLE_SIZE 1.1 on an object scaled 2 gives 0.55, so the number shows at
		// 1.1.
		image.transform.localScale=imgScale/thingScale;
		
		//缓慢上升
		if(NOT_CRTICAL_ARGS.Contains("oncompletetarget"))
		{
			// Hashtable.Add throws on an existing key, so the previous target is removed first.
			NOT_CRTICAL_ARGS.Remove("oncompletetarget");
		}
		NOT_CRTICAL_ARGS.Add("oncompletetarget", image.gameObject);

		// The number starts at x = -150 and rises to -350 through the MoveTo below.
		image.transform.localPosition=timeOutVec3;  
		// Pulse: after 0.2 s it grows to 1.5 over 0.1 s, then at 0.35 s it shrinks back to 1 over
		// 0.1 s.
		Hashtable thisArgs=new Hashtable();
		thisArgs.Add("scale",new Vector3(1.5f,1.5f,1.5f));
		thisArgs.Add("delay",0.2f);
		thisArgs.Add("time",0.1f);
		
		iTween.ScaleTo(image.gameObject,thisArgs);
		
		thisArgs=new Hashtable();
		thisArgs.Add("scale",Vector3.one);
		thisArgs.Add("delay",0.35f);
		thisArgs.Add("time",0.1f);
		iTween.ScaleTo(image.gameObject,thisArgs);
		
		iTween.MoveTo(image.gameObject,NOT_CRTICAL_ARGS);
		
		// The tick is added only when the list is empty before this add, so one onMove runs at a
		// time.
		if(proList.Count==0)
		{
			FrameTimerManager.getInstance().add(1,0,this.onMove);
		}
		addTextStruct(id,proFrame,image);
		// Time of the last number, in milliseconds since startup.
		lastTime=Time.realtimeSinceStartup*1000;
	}

	private void onMove()
	{
		int len=proList.Count;
		// The loop walks backward so RemoveAt never shifts an entry that has not been visited yet.
		while(len>0)
		{
			HeadTextStruct struc=proList[len-1];
			struc.frameCount--;
			if(struc.frameCount <= 0)
			{
				if(struc.numberEff!=null) 
				{
					iTween.Stop(struc.numberEff.gameObject);
					struc.numberEff.returnPool();
					UICreate.destroyByType<FightNumberEffect>(struc.numberEff);
				}
				proList.RemoveAt(len-1);
			}
			else
			{
				// HeadTextStruct is a value type, so the decremented copy must be written back.
				proList[len-1]=struc;
			}
			len--;
		}
		if (proList.Count == 0) 
		{
			// With no entries left, the tick unregisters itself; the next beginTween adds it
			// again.
			FrameTimerManager.getInstance().remove(this.onMove);
		}
	}

	public void destroy()
	{
		// The tick is removed first so onMove cannot run on a list being cleared.
		FrameTimerManager.getInstance().remove(this.onMove);
		int len=proList.Count;
		while(len>0)
		{
			HeadTextStruct struc=proList[len-1];
			if(struc.numberEff!=null){
				struc.numberEff.returnPool();
				iTween.Stop(struc.numberEff.gameObject);
				UICreate.destroyByType<FightNumberEffect>(struc.numberEff);
			}
			proList.RemoveAt(len-1);
			len--;
		}
	}

	private void addTextStruct(long tId,int tFrameCount,FightNumberEffect tEffect)
	{
		proList.Add(new HeadTextStruct().initData(tId,tFrameCount,tEffect));
	}

}

/// <summary>
/// One live number with its remaining lifetime in onMove ticks; initData fills the fields and
/// returns the filled copy.
/// </summary>
public struct HeadTextStruct
{
	public bool isInit;

	public long id;
	public int frameCount;
	public FightNumberEffect numberEff;

	public HeadTextStruct initData(long tId,int tFrameCount,FightNumberEffect tEffect)
	{
		id=tId;
		frameCount=tFrameCount;
		numberEff=tEffect;
		isInit=true;
		return this;
	}
}
