/*
 * Shows a poem panel and marks its characters in red as they are earned. setPoem supplies the text
 * and the positions already earned. markIndex records a 1-based character position in words. If
 * the source thing's avatar is found, markIndex also flies a red copy of that character from near
 * the avatar to its place in the poem, and onFinished then redraws the poem with every recorded
 * position in red. Marks that arrive before Start only set words and are replayed once the labels
 * exist, while check polls every second and removes the panel once FuBenUtil.isCoupleFuben is
 * false.
 */
using UnityEngine;
using Proto;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class PoemInfoPanel : MonoBehaviour
	{
		public static PoemInfoPanel instance;
		private UILabel lblPoem;
		private UILabel word;
		private List<int> list;
		private string poemStr = "";
		private int index = 0;
		/// <summary>
		/// Slot n becomes nonzero once the 1-based character position n is marked and slot 0 stays
		/// unused, so positions must stay below 20.
		/// </summary>
		private int[] words = new int[20];
		private List<UILabel> lstLabel = new List<UILabel>();
		/// <summary>
		/// Sets the static handle to the most recently constructed panel.
		/// </summary>
		public PoemInfoPanel()
		{
			instance = this;
		}

		void Start()
		{
			float y = MainPanel.topLeft.transform.localPosition.y;
			gameObject.transform.localPosition = new Vector3(180,y-135,0);
            UIPanel p = gameObject.AddComponent<UIPanel>();
            p.depth = 10;
			string text = LanUtil.getValue(110401);
			UISprite sp1 = UICreate.createUISprite(gameObject, "defaultBaseboard7", -43, 45);
			sp1.SetDimensions(518,175);

			UISprite sp_tips = UICreate.createUISprite(gameObject, "titleBg2", -43, 105);
			sp_tips.SetDimensions(366,33);
			sp_tips.depth = 1;
			
			UIAtlasSimpleBg sp_nameBg = UICreate.createUIAtlasSimpleBg(gameObject, UrlManager.ModuleAtlasPath("poem","title","uiatlas"), -40, 106, 1, 1);
			sp_nameBg.depth = 2;

			UISprite sp_poemBg = UICreate.createUISprite(gameObject, "ComboBox_defaultImage", -48, -3);
			sp_poemBg.SetDimensions(423,30);
			sp_poemBg.depth = 2;
			
			UILabel lbl_tips = UICreate.createNormalLabel(gameObject, text, -274, 74, 500, 50, 20);
			lbl_tips.fontSize = 21;
			lbl_tips.spacingY = 1;
			lbl_tips.depth = 2;

			UISprite sp2 = UICreate.createUISprite(lbl_tips.gameObject, "defaultBaseboard9", 230, -44);
			sp2.SetDimensions(480,110);
			sp2.depth = 1;

			lblPoem = UICreate.createLabel(gameObject, poemStr, -240, -6, 100, 30, 20);
            lblPoem.depth = 3;
			lblPoem.effectStyle = UILabel.Effect.Outline;
			lblPoem.fontSize = 23;
			lblPoem.spacingX = 2;
			lblPoem.applyGradient = true;
			lblPoem.gradientBottom = new Color(1.0f,0.65882355f,0.050980393f);

			// Replays marks made before lblPoem existed; since those earlier calls already set
			// their words slots, the replays skip the flight and only redraw.
			if( index != 0 ) markIndex( index, 0 );
			if( list!=null )
			{
				for( int i = 0; i < list.Count; i++ ) markIndex(list[i], 0);
			}
			InvokeRepeating("check", 1f, 1f);
		}

		public void setPoem(List<int> list, string text)
		{
			// Commas become a two-space separator, which markIndex and onFinished strip out and
			// onFinished puts back at the midpoint.
			poemStr = text.Replace(",", "  ");
			index = index;
			this.list = list;
			if( lblPoem != null ) 
			{
				lblPoem.text = poemStr;
				for( int i = 0; i < list.Count; i++ ) markIndex(list[i], 0);
			}
		}

		public void markIndex( int index, long thingId )
		{
			this.index = index;
			// Before Start builds lblPoem, the mark is only recorded so Start can replay it.
			if( lblPoem == null )
			{
				words[index] = index;
				return;
			}
			// Positions count characters with the separator removed, so position 1 is the first
			// character.
			string str = poemStr.Replace("  ", "");
			
			str = str.Substring(index-1, 1);
			word = UICreate.createLabel( gameObject, str, 0, 0, 100, 30, 20);
			word.color = Color.red;
			word.fontSize = 22;
			lstLabel.Add(word);
			ThingPlayer tPlayer = ThingUtil.getThingById( thingId );
			// A missing thing, a missing avatar or an already marked position skips the flight and
			// redraws at once.
			if( tPlayer == null || tPlayer.avatar == null||words[index] != 0) 
			{
				words[index] = index;
				onFinished();
				return;
			}
			words[index] = index;
			Vector3 start = tPlayer.avatar.transform.localPosition;
			// Projects a ground-level point 100 units behind the avatar on z to the screen, then
			// into the UI camera's world space, where the flying character starts.
			Vector3 behind = Camera.allCameras[0].WorldToScreenPoint(new Vector3(start.x, 0, start.z - 100));
			behind.z = 0;
			Vector3 target = UICamera.currentCamera.ScreenToWorldPoint(behind);
			word.transform.position = target;
			Vector3 v = lblPoem.transform.localPosition;
			// Second-half characters land further right to clear the separator: in a 10-character
			// poem, position 7 gets 6*21.9+30 = 161.4 and position 3 gets 2*21.875+10 = 53.75.
			if(index > poemStr.Replace("  ", "").Length/2) v += new Vector3((index-1)*21.9f + 30, 0, 0);
			else v += new Vector3((index-1)*21.875f + 10, 0, 0);
			TweenPosition tp = TweenPosition.Begin(word.gameObject, 3.0f, v);
			tp.method = UITweener.Method.EaseInOut;
			tp.AddOnFinished(onFinished);
		}

		void onFinished()
		{
			string poem = poemStr.Replace("  ", "");
			string poem2 = "";
			for( int i = 0; i < poem.Length; i++ )
			{
				// words is read at i+1 because slots are 1-based; the two spaces follow the
				// character at i = Length/2-1, for example after the fifth of ten.
				if(words[i+1] == 0) 
					poem2 += poem.Substring(i, 1);
				else
					poem2 += "[ff0000]" + poem.Substring(i, 1) + "[-]";
				if(i == poem.Length/2-1) poem2 += "  ";
			}
			lblPoem.text = poem2;

			// Every floating character created so far is destroyed, whichever tween triggered this
			// call.
			for( int i = 0; i < lstLabel.Count; i++ )
			{
				if(lstLabel[i] != null) Destroy(lstLabel[i].gameObject);
			}
			
			lstLabel.Clear();
		}

		private void check()
		{
			// Runs every second from Start; leaving the dungeon stops polling, destroys the panel
			// and releases the poem atlas.
			if(!FuBenUtil.isCoupleFuben())
			{
				CancelInvoke();
				Destroy(gameObject);
				LoadManager.getInstance().removeResource(UrlManager.ModelPath("poem","uiatlas"));
			}
		}
	}
}
