/*
 * Holds one skill's id and five text fields, each read and written through a property with no
 * checks. Instance lazily creates one shared object, so every caller that uses Instance sees the
 * same values. The class declares no constructor, so the public default one can still create
 * separate objects.
 */
using UnityEngine;
using Proto;

public class SkillVO
{
	/// <summary>
	/// Stays null until Instance is first read.
	/// </summary>
	private static SkillVO m_instance = null;

	private int id;
	private string skill_name;
	private string skill_my;
	private string skill_level;
	private string skill_magic;
	private string skill_detail;

	#region 单例
	public static SkillVO Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new SkillVO ();
			}
			return m_instance;
		}
	}
	#endregion

	#region 公共方法
	#region 数值处理

	#region 封包名矫正

	public int ID
	{
		get{ return id;}
		set{ id = value;}
	}

	public string Name
	{
		get{ return skill_name;}
		set{ skill_name = value;}
	}

	public string My
	{
		get{ return skill_my;}
		set{ skill_my = value;}
	}
	
	public string Level
	{
		get{ return skill_level;}
		set{ skill_level = value;}
	}

	public string Magic
	{
		get{ return skill_magic;}
		set{ skill_magic = value;}
	}
	
	public string Detail
	{
		get{ return skill_detail;}
		set{ skill_detail = value;}
	}

	#endregion
	#endregion 数值处理

	#endregion 公共方法



}
