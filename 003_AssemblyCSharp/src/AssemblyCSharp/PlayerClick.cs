/*
 * Turns a click on a scene object into a selection and a move order for the role given to the
 * constructor, which also publishes itself as Instance. Attackable living animals are selected and
 * then approached to gather or fight; selectable players that can't be attacked are selected and
 * shown in the head panel; other objects are approached to view. Every path returns false.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	internal class PlayerClick
	{
		private RolePlayer _player;
		
		public static PlayerClick Instance;
		
		public PlayerClick(RolePlayer player)
		{
			this._player = player;
			// Each construction overwrites Instance, so the last one made wins.
			PlayerClick.Instance = this;
		}
		
		public bool clickThing(ThingPlayer target)
		{
			if (target is ToolPlayer)
			{
				this.clickTool(target as ToolPlayer);
				return false;
			}
			else
			{
				if (target != null && !(target is RolePlayer))
				{
					if (target is AnimalPlayer)
					{
						AnimalPlayer animalPlayer = target as AnimalPlayer;
						if (GlobalVar.fight.canAttack(animalPlayer, 0))
						{
							if (!animalPlayer.isDead)
							{
								//是否预选或者选择...
								if (!animalPlayer.selected && MainWinUtil.canSelected(target.data))
								{
									animalPlayer.selected = true;
									AppFacade.getInstance().SendNotification("showNpcHead", target.data);
								}
								//发起采集
								if (FightControl.canCollect(animalPlayer.data.cid))
								{
									// Gathering takes precedence: returning here skips the FIGHT
									// order.
									this._player.moveToObject(target, RolePlayer.PRODUCE);
									return false;
								}
								//发起攻击
								this._player.moveToObject(target, RolePlayer.FIGHT);
							}
						}
						else
						{
							if (target is UserPlayer && MainWinUtil.canSelected(target.data))
							{
								FightConfig.selectedId = target.data.roleId;
								// In scene 40003 the player becomes selectedId but its selected
								// flag stays cleared.
								if(PlayerData.getInstance().data.sceneId == 40003)
								{
									target.selected = false;
								}
								else
								{
									target.selected = true;
								}

								if(FuBenUtil.isZhenMoFuben(0))
								{
									if(target is UserPlayer && (target as UserPlayer).isStone)
									{
										this._player.moveToObject(target, RolePlayer.SAVE);
									}
								}
								
								AppFacade.getInstance().SendNotification("showNpcHead", target.data);
								
								return false;
							}
							else
							{
								// Animals that can't be attacked and players that can't be
								// selected are still marked selected and approached to view.
								animalPlayer.selected = true;
								this._player.moveToObject(target, RolePlayer.VIEW);
							}
						}
					}
					else
					{
						this._player.moveToObject(target, RolePlayer.VIEW);
					}
				}
				return false;
			}
		}
		
		public void clickTool(ToolPlayer target)
		{
		}
	}
}
