/*
 * Enumerates nine kinds of file a load can be tagged with.
 */
namespace AssemblyCSharp
{
	public enum LoadFileType
	{
		IMG, 
		UNITY3D, 
		TXT, 
		JSON,
		ATLAS,
		FBX,
		AUDIO,
		FONT,
		BINARY
	}
}
