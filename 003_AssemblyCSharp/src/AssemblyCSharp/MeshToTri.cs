/*
 * Stores the triangle cell list on the Model singleton before calling MoveUtil.init.
 */
using UnityEngine;
using System.Collections;

namespace AssemblyCSharp
{
	internal class MeshToTri
	{
        public MeshToTri(System.Collections.ArrayList cellV)
		{
            Model.getInstance().cellV = cellV;

            MoveUtil.init();
        }
	}
}
