/*
 * Loads a fixed list of UI font and atlas asset bundles one after another and stores each in a
 * static field of MyUISettings. The list works as a queue: each loadAtlas run handles the head
 * entry, removes it and starts a new coroutine for the next one, so only one download runs at a
 * time. Entries already present are skipped, and failed downloads are dropped without retry, so
 * the chain still reaches the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

public class LoadResource : MonoBehaviour
{
	private string chineseText;
	private List<string> lst;

	public LoadResource()
	{
		this.chineseText = Lang.getValue("107470");
		List<string> lst = new List<string>();
		lst.Add("heiti_font");
		lst.Add("number");
		lst.Add("iconantlas1");
		lst.Add("iconantlas2");
		lst.Add("iconantlas3");
		this.lst = lst;
	}

	private void Start()
	{
		// The chain starts only when the last atlas in the list is still missing.
		if (MyUISettings.atlas3 == null)
		{
			base.StartCoroutine(this.loadAtlas(this.lst[0]));
		}
	}

	private System.Collections.IEnumerator loadAtlas(string name)
	{
		if (this.getObject(name) == null)
		{
			string url = UrlManager.ModelPath(name, "uiatlas");
			if (UrlManager.serverRes)
			{
				// With server resources the module atlas path is used, with every "?" removed.
				url = UrlManager.ModuleAtlasPath(name, "", "uiatlas").Replace("?", "");
			}
			WWW www = new WWW(url);
			www.threadPriority = ThreadPriority.High;
			yield return www;
			// On a failed download this entry is skipped; for example, if "number" fails, loading
			// moves on to "iconantlas1".
			if (!string.IsNullOrEmpty(www.error) || www.assetBundle == null)
			{
				this.lst.RemoveAt(0);
				if (this.lst.Count > 0)
				{
					this.StartCoroutine(this.loadAtlas(this.lst[0]));
				}
				yield break;
			}
			if (name == "heiti_font")
			{
				MyUISettings.HeitiFont = (www.assetBundle.Load("heiti_font", typeof(UIFont)) as UIFont);
				// Renders the glyphs of the localized text at size 28 into the dynamic font's
				// texture ahead of use.
				MyUISettings.HeitiFont.dynamicFont.RequestCharactersInTexture(this.chineseText, 28);
			}
			if (name == "number")
			{
				MyUISettings.number = (www.assetBundle.Load("number", typeof(UIAtlas)) as UIAtlas);
			}
			if (name == "iconantlas1")
			{
				MyUISettings.atlas = (www.assetBundle.Load("iconantlas1", typeof(UIAtlas)) as UIAtlas);
			}
			if (name == "iconantlas2")
			{
				MyUISettings.atlas2 = (www.assetBundle.Load("iconantlas2", typeof(UIAtlas)) as UIAtlas);
			}
			if (name == "iconantlas3")
			{
				MyUISettings.atlas3 = (www.assetBundle.Load("iconantlas3", typeof(UIAtlas)) as UIAtlas);
			}
			// Unload(false) frees the bundle but keeps the assets already loaded from it.
			www.assetBundle.Unload(false);
			this.lst.RemoveAt(0);
			if (this.lst.Count > 0)
			{
				this.StartCoroutine(this.loadAtlas(this.lst[0]));
			}
		}
		else
		{
			this.lst.RemoveAt(0);
			if (this.lst.Count > 0)
			{
				this.StartCoroutine(this.loadAtlas(this.lst[0]));
			}
		}
	}

	private UnityEngine.Object getObject(string name)
	{
		string text = name;
		if (text != null)
		{
			if (text == "heiti_font")
			{
				return MyUISettings.font;
			}
			if (text == "number")
			{
				return MyUISettings.number;
			}
			if (text == "iconantlas1")
			{
				return MyUISettings.atlas;
			}
			if (text == "iconantlas2")
			{
				return MyUISettings.atlas2;
			}
			if (text == "iconantlas3")
			{
				return MyUISettings.atlas3;
			}
		}
		return null;
	}
}
