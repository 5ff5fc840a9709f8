/*
 * Lazily created singleton that holds the triangle cell list set by MeshToTri, replacing any
 * earlier list.
 */
using System.Collections;

namespace AssemblyCSharp
{
	internal class Model
	{
        public System.Collections.ArrayList cellV;

		private static Model _instance;
		
		        public static Model getInstance()
		{
			if (_instance == null) {
				_instance = new Model ();
			}
			return _instance;
		}
	}
}
