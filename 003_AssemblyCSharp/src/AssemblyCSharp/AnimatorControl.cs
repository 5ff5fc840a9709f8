/*
 * Keeps a player Animator, plus an optional mount and wing Animator, and drives all three through
 * the integer "action" parameter. SetAction turns an action and step into one player state value:
 * the action itself, or step*1000+action when step is above 1. For actions 0 and 1 it also passes
 * the action to the mount and wing animators, but only when it changed. A mount forces step 2.
 * Attaching a mount or wing replays the current action so the new animator is brought into step.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class AnimatorControl
    {

        private Animator playerAnimator;
        private Animator mountAnimator;
        private Animator wingAnimator;

        /// <summary>
        /// -1 means no action has been sent yet, so the first SetAction with 0 or 1 always writes
        /// to the mount or wing animator.
        /// </summary>
        private int mountAction = -1;
        private int wingAction = -1;

        private int curAction = 0;
        private int curActionState = 0;

        public AnimatorControl(GameObject obj)
        {
            playerAnimator = GetAnimator(obj);  
        }

        public void SetPlayer(GameObject player)
        {
            playerAnimator = GetAnimator(player);
        }

        public void SetMount(GameObject mount)
        {
            mountAnimator = GetAnimator(mount);
            // Replays the current action at step 1; with a mount now present this becomes step 2,
            // so the player state changes, for example from 1 to 2001.
            SetAction(curAction, 1, false);
        }

        public void SetWing(GameObject wing)
        {
            wingAnimator = GetAnimator(wing);
            SetAction(curAction, 1, false);
        }


        private Animator GetAnimator(GameObject obj)
        {
            if (obj == null)
                return null;
            Animator animator = obj.GetComponent<Animator>();
            if (animator == null)
            {
                return null;
            }
            animator.applyRootMotion = false;
            return animator;
        }

        /// <summary>
        /// Only actions 0 and 1 touch the mount and wing animators and the auto-select flag; any
        /// other action just becomes the player state.
        /// </summary>
        public void SetAction(int action, int step = 1, bool isForce = false)
        {
            int actionState = action;

            switch (action)
            {
                case 0:
                case 1:

                    GameWorld.isAutoSelectThing = true;

                    if (mountAnimator != null)
                    {
                        // Riding overrides whatever step the caller passed.
                        step = 2;
                        if (mountAction != action)
                        {
                            mountAction = action;
                            mountAnimator.SetInteger("action", action);
                        }
                    }

                    if (wingAnimator != null && wingAction != action)
                    {
                        wingAction = action;
                        wingAnimator.SetInteger("action", action);
                    }
                    break;
            }

            if (step > 1)
            {
                // Example: action 1 with step 2 gives 2*1000+1 = 2001.
                actionState = step * 1000 + action;
            }

            // A state that is already current is not written again unless isForce is set.
            if (curActionState != actionState || isForce)
            {
                curAction = action;
                SetActionState(actionState);
            }
        }

        private void SetActionState(int actionState)
        {
            // With no player animator the state is not recorded, so the next SetAction with the
            // same value tries again.
            if (playerAnimator == null)
            {
                Debug.LogError("animator is null");
                return;
            }
            curActionState = actionState;
            playerAnimator.SetInteger("action", actionState);
        }


        public bool IsTag(string tag)
        {

            // Reads layer 0 of the player animator, which must already be set.
            return  playerAnimator.GetCurrentAnimatorStateInfo(0).IsTag(tag);  
        }

        public int CurAction
        {
            get
            {
                return curAction;
            }

        }

        public int CurActionState
        {
            get
            {
                return curActionState;
            }
        }

        public bool IsRideOnMount()
        {
            // True when a mount animator is attached or when the player's current layer-0 state
            // has the tag "2".
            return mountAnimator != null || IsTag("2");
        }

        public bool IsPlaying(string  name)
        {
            return playerAnimator.GetCurrentAnimatorStateInfo(0).IsName(name);        
        }

        public Animator GetMountAnimator()
        {
            return mountAnimator;
        }

        public Animator GetWingAnimator()
        {
            return wingAnimator;
        }

        public Animator GetPlayerAnimator()
        {
            return playerAnimator;
        }
    }

}
