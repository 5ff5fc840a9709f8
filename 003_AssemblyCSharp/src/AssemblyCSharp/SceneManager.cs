/*
 * Lazily created singleton for scene handling: Register resets sceneDic to an empty map, GetTarget
 * forwards to the held SceneBase, IsCanStopHookingInDead answers true and IsScene answers false.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class SceneManager
	{
		private Dictionary<SceneID, Type> sceneDic = new Dictionary<SceneID, Type>();

		private static SceneManager instance;

		private SceneID currentSceneID;

		private SceneBase sceneBase;

		public static SceneManager Instance
		{
			get
			{
				if (SceneManager.instance == null)
				{
					SceneManager.instance = new SceneManager();
				}
				return SceneManager.instance;
			}
		}

		/// <summary>
		/// Private, so Instance is the only way to obtain one.
		/// </summary>
		private SceneManager()
		{
		}

		public void Register()
		{
			this.sceneDic = new Dictionary<SceneID, Type>();
		}

		public void EnterScene()
		{

		}

		public void ExitScene()
		{
		}

		public void SwitchBattleMode(BattleModeEnum mode)
		{
		}

		public AnimalPlayer GetTarget()
		{
			return this.sceneBase.GetTarget();
		}

		public bool IsCanStopHookingInDead()
		{
			return true;
		}

		public bool IsScene(SceneID id)
		{
			return false;
		}
	}
}
