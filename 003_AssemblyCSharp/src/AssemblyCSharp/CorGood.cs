using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The view of one falling cornucopia item, pooled by CornucopiaUtil. Shows the module atlas
	/// picture of its item's type; the game panel moves it and judges it.
	/// </summary>
	public class CorGood : MonoBehaviour
	{
		private UIAtlasImage pic;
		private CorVo _data;

		public CorVo data
		{
			get { return _data; }
			set
			{
				_data = value;
				if (pic == null)
				{
					pic = UICreate.createUIAtlasImage(gameObject, "", 0, 0, 50, 50);
					pic.setDepth(3);
				}
				pic.Url = UrlManager.ModuleAtlasPath("fubenCornucopia", "cor" + CorGood.baseType(value.type), "uiatlas");
			}
		}

		/// <summary>
		/// The four-digit coin types (1101 ... 2203) are the two-digit kinds of a bowl level, e.g.
		/// 2103 is BINDCOPPER10 (210); the other types are their own kind.
		/// </summary>
		public static int baseType(int type)
		{
			return type >= 1000 ? type / 10 : type;
		}

		public void dispose()
		{
			if (pic != null)
			{
				pic.Clean();
				pic = null;
			}
			_data = null;
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
