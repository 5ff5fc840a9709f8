/*
 * Scene exit data: ScData's end point and radius plus a target scene id.
 */
namespace AssemblyCSharp
{
    public class ExitData : ScData
    {
        public int sceneId;
    }
}
