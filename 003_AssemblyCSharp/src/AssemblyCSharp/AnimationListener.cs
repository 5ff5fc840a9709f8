/*
 * Receives the animation event calls raised on this object and forwards each to the linked
 * AnimalPlayer. Every call is skipped when no player is set.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class AnimationListener : MonoBehaviour {

		public AnimalPlayer player;

		public VoidCallback onExitAnimation;

		void OnAttack(){
			if(player != null)
				player.OnAttack();
		}

		void OnIntoAnimation(){
			if(player != null)
				player.OnIntoAnimation();
		}

		/// <summary>
		/// Exit is forwarded to the player only once its data is set. onExitAnimation is invoked
		/// afterwards and runs even when there is no player.
		/// </summary>
		void OnExitAnimation(){
			if(player != null && player.data != null){
				player.OnExitAnimation();
			}
			if(onExitAnimation != null){
				onExitAnimation();
			}
		}

		void OnSpecialEventCall(){
			if(player != null)
				player.OnSpecialEventCall();
		}

		void OnCompleteRushing(){
			if(player != null)
				player.OnCompleteRushing();
		}

        /// <summary>
        /// Only a player in the rushing action state is switched back to wait. Any other state is
        /// left as it is.
        /// </summary>
        void RushToWait()
        {
            if (player != null && player.animationControl != null && player.actionState == AnimalDataConfig.ACTION_RUSHING)
                player.actionState = AnimalDataConfig.ACTION_WAIT;
        }

		void OnEnable(){
			if(player is UserPlayer) {
				(player as UserPlayer).SetWeaponIfOnMount();
			}
		}
	}
}
