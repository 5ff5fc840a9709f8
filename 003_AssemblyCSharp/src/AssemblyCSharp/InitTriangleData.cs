/*
 * Forwards the parsed triangle cell list to MeshToTri, which stores it on Model.
 */
using System.Collections;

namespace AssemblyCSharp
{
	internal class InitTriangleData
	{
		
		public void setData(ArrayList cellV)
		{
			new MeshToTri(cellV);
		}
	}
}
