/*
 * Draws a cooldown mask as a square fan mesh: a center vertex plus a ring of vertices around the
 * edge. In CIRCLE mode it sweeps that ring clockwise from the top, so the masked area shrinks over
 * the cooldown. StartEffect rebuilds the mesh, converts seconds to frames and picks the sweep
 * mode. An outside caller then drives frameScript once per frame; it advances currFrame, moves
 * vertices through UpdateEffect and calls stop when totalFrame is reached. stop hides the renderer
 * and runs the stored end callback only while the effect is still playing.
 */
using UnityEngine;

 
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent (typeof (MeshFilter))]
public class CoolDownEffect : MonoBehaviour {
	public static Color grayMask = new Color (0f, 0f, 0f, 0.5f);	// 灰色遮罩
	public static Color redMask = new Color (255f, 0f, 0f, 0.5f);	// 红色遮罩
	public enum MASKTYPE : int {
		NONE = 0,
		CIRCLE,
	}
	
	private const float halfHeight = 0.5f;
	private const float halfWidth = 0.5f;
	/// <summary>
	/// Vertex 0 is the center, and vertices 1 to 9 walk the square's rim clockwise from top middle
	/// back to top middle, giving eight fan triangles.
	/// </summary>
	private const int VERTEX_COUNT = 10;

	protected struct Vertex{
		public Vector3 pos;	
	}
	private MASKTYPE maskType = MASKTYPE.NONE;
	
	private float timePerTriangle;		// 每次遮罩改变需要执行的frame数
	private bool updateVert = false;	// 是否需要更新mesh顶点数据
	
	public bool playing;
	public bool isStatic = true;
	protected int currFrame;	// 已执行frame
	protected int totalFrame;	// 总执行frame
	public Color maskColor = grayMask;  // 遮罩颜色
	protected MeshFilter meshFilter;
	
	private Vertex[] arrVertices = new Vertex[VERTEX_COUNT];

	public delegate void EndCallback();
	protected EndCallback _endCallback;
	public delegate void PreStartCallback();
	protected PreStartCallback preStartCallback;

	public CoolDownEffect(){
	}

	// 参数endCallback = null, PreStartCallback preStartCallback = null
	public void StartEffect(MASKTYPE type, int remainTime = 0, int totalTime = 0, int percent = 0, EndCallback endCallback = null, PreStartCallback preStartCallback = null) {
		InitMesh();
		// 设置Mesh 不使用其他光源设置
		renderer.castShadows = false;
		renderer.receiveShadows = false;
		renderer.material = Resources.Load("effects/Material/MaskEffect") as Material;
		maskType = type;
		currFrame = (totalTime - remainTime) * FrameTimer.STAGE_FRAME_RATE;
		totalFrame = totalTime * FrameTimer.STAGE_FRAME_RATE;
		
		if(preStartCallback != null) {
			preStartCallback();
		}
		
		if(endCallback != null) {
			_endCallback = endCallback;
		}
		
		SetMeshVertices(meshFilter.sharedMesh);
		
		GenMaskEffectUpdate();
		renderer.enabled = true;
		playing = true;
	}
	
	/// <summary>
	/// 停止遮罩动画
	/// </summary>
	public void stop() {
		if(playing) {
			playing = false;
			if(null != _endCallback) {
				_endCallback();
			}
			renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Colors are reapplied every frame when isStatic is false, so changes to maskColor show up.
	/// The end check runs before UpdateEffect, so a zero totalFrame stops on the first call and the
	/// sweep never divides by a zero timePerTriangle.
	/// </summary>
	public void frameScript() {
		currFrame++;
		if (!isStatic) {
			InitMeshColors(meshFilter.sharedMesh);
		}
		if(playing) {
			if(currFrame >= totalFrame) {
				stop();
			} else {
				UpdateEffect();
			}
		}
	}
	
	/// <summary>
	/// 初始化Mesh
	/// </summary>
	protected bool InitMesh() {
		meshFilter = GetComponent<MeshFilter>();

		meshFilter.sharedMesh = new Mesh();
		InitMeshVertices(meshFilter.sharedMesh);
		// Vertices are set before triangles and colors, because the indices must refer to existing
		// vertices and the color array is sized from the vertex count.
		InitMeshIndices(meshFilter.sharedMesh);
		InitMeshColors(meshFilter.sharedMesh);
		return true;
	}
	
	/// <summary>
	/// 初始化Mesh顶点
	/// </summary>
	protected bool InitMeshVertices(Mesh mesh) {
		ResetVertices();
		SetMeshVertices(mesh);
		return true;
	}
	
	/// <summary>
	/// 初始化Mesh索引
	/// </summary>
	protected virtual bool InitMeshIndices(Mesh mesh) {
		int[] indices = new int[24] {
			0, 1, 2,	// 1.1
			0, 2, 3,	// 1.2
			0, 3, 4,	// 2.1
			0, 4, 5,	// 2.2
			0, 5, 6,	//3.1
			0, 6, 7,	//3.2
			0, 7, 8,	//4.1
			0, 8, 9,	//4.2
		};
		mesh.triangles = indices;
		return true;
	}
	
	/// <summary>
	/// 初始化Mesh颜色
	/// </summary>
	protected bool InitMeshColors(Mesh mesh) {
		Color[] colors = new Color[mesh.vertices.Length];
		for(int i=0; i < colors.Length; i++) {
			colors[i] = maskColor;
		}
		mesh.colors = colors;
		return true;
	}
	
	private void ResetVertices() {
		arrVertices[0].pos = new Vector3(0, 0, 0);
		arrVertices[1].pos = new Vector3(0, halfHeight, 0);
		arrVertices[2].pos = new Vector3(halfWidth, halfHeight, 0);
		arrVertices[3].pos = new Vector3(halfWidth, 0, 0);
		arrVertices[4].pos = new Vector3(halfWidth, -halfHeight, 0);
		arrVertices[5].pos = new Vector3(0, -halfHeight, 0);
		arrVertices[6].pos = new Vector3(-halfWidth, -halfHeight, 0);
		arrVertices[7].pos = new Vector3(-halfWidth, 0, 0);
		arrVertices[8].pos = new Vector3(-halfWidth, halfHeight, 0);
		// Repeats vertex 1's starting point to close the ring. UpdateEffect never moves it, so the
		// last triangle (0, 8, 9) shrinks to nothing as vertex 8 reaches it.
		arrVertices[9].pos = new Vector3(0, halfHeight, 0);
	}
	
	private void SetMeshVertices(Mesh mesh) {
		Vector3[] newVertices = new Vector3[arrVertices.Length];
		for(int i = 0; i < arrVertices.Length; i++) {
			newVertices[i] = arrVertices[i].pos;
		}
		mesh.vertices = newVertices;
	}
	
	/// <summary>
	/// 更新特效mesh
	/// </summary>
	protected void UpdateEffect() {
		if (updateVert == false)
						return;
		// Works on the mesh's current vertices, so each frame builds on the moves of earlier
		// frames rather than on the reset square.
		Vector3[] vertices = meshFilter.sharedMesh.vertices;
		float lerp = (currFrame % timePerTriangle) / timePerTriangle;
		// Example: totalFrame 80 gives timePerTriangle 10. At currFrame 25, lerp is 0.5 and count
		// is 3, so vertices 1 to 3 all move to (0.5, -0.25), halfway down the right edge,
		// collapsing the triangles already swept.
		int count = (int)(currFrame / timePerTriangle) + 1;
		for (int i = 1; i <= count; i++) {
			switch (count) {
			case 1:
				vertices [i].x = halfWidth * lerp;
				break;
			case 2:
				vertices [i].y = halfHeight - halfHeight * lerp;
				// The fixed assignments in each case snap the other coordinate of earlier vertices
				// to the corner just passed, because lerp never reaches exactly 1 before count
				// steps up.
				vertices [1].x = halfWidth;
				break;
			case 3:
				vertices [i].y = -halfHeight * lerp;
				vertices [1].x = halfWidth;
				break;
			case 4:
				vertices [i].x = halfWidth * (1f - lerp);
				vertices [3].y = -halfHeight;
				vertices [2].y = -halfHeight;
				vertices [1].y = -halfHeight;
				break;
			case 5:
				vertices [i].x = -halfWidth * lerp;
				vertices [4].y = -halfHeight;
				vertices [3].y = -halfHeight;
				vertices [2].y = -halfHeight;
				vertices [1].y = -halfHeight;
				break;
			case 6:
				vertices [i].y = -halfHeight * (1f - lerp);
				vertices [5].x = -halfWidth;
				vertices [4].x = -halfWidth;
				vertices [3].x = -halfWidth;
				vertices [2].x = -halfWidth;
				vertices [1].x = -halfWidth;
				break;
			case 7:
				vertices [i].y = halfHeight * lerp;
				vertices [6].x = -halfWidth;
				vertices [5].x = -halfWidth;
				vertices [4].x = -halfWidth;
				vertices [3].x = -halfWidth;
				vertices [2].x = -halfWidth;
				vertices [1].x = -halfWidth;
				break;
			case 8:
				vertices [i].x = -halfWidth + halfWidth * lerp;
				vertices [7].y = halfHeight;
				vertices [6].y = halfHeight;
				vertices [5].y = halfHeight;
				vertices [4].y = halfHeight;
				vertices [3].y = halfHeight;
				vertices [2].y = halfHeight;
				vertices [1].y = halfHeight;
				break;
			default:
				break;
			}
		}
		meshFilter.sharedMesh.vertices = vertices;
	}
	
	protected void GenMaskEffectUpdate() {
		switch(maskType) {
		case MASKTYPE.NONE:
			updateVert = false;
			break;
		case MASKTYPE.CIRCLE:
			timePerTriangle = totalFrame * 0.125f;
			updateVert = true;
			break;
		default:
			updateVert = false;
			break;
		}
	}
}
