/*
 * Draws a number on screen as a row of textured quads, one pooled child object per character, each
 * showing one cell of a glyph atlas. Init runs from Awake or the first ShowNum. It scales
 * UIScreenRect from the 800x480 layout, then builds POOL_CAPTICY hidden children whose quad is the
 * rectangle unprojected through LookCamera at depth. ShowNum hides every child, then for each
 * character enables one child, shifts it by whole quad widths according to the alignment and
 * rewrites its UVs. Digits take atlas columns 0–9, 'm' takes column 11 and any other character
 * column 10. The int overload formats into a reused StringBuilder.
 */
using UnityEngine;
using System.Text;

public class GameInUIShowNum : MonoBehaviour {
	
	public Rect UIScreenRect;	// 即将被赋值的实际像素屏幕坐标的矩形区域
	private Rect UIShowRect;	// 根据该矩形区域坐标, 在世界坐标系中用DRAW函数将UI界面画上去
	public Rect UIImageRect;	// 一个数字在大图中的像素坐标, 用此矩形数值来赋值UV[]
	/// <summary>
	/// Column k of the atlas starts at StartPosition.x + k * UIImageRect.width pixels.
	/// </summary>
	public Vector2 StartPosition;	// 位图的第一个图标在大图中的像素坐标
	public Vector2 PanelSize;	// 大图的像素长宽
	public Camera LookCamera;	// 当前场景的主摄像机对象
	
	float yScale;	// 屏幕缩放比例
	float xScale;	// 屏幕缩放比例
	
	/// <summary>
	/// Screen-space corners whose z is the distance from LookCamera used by ScreenToWorldPoint.
	/// </summary>
	Vector3[] ScaleScreenFourPoint = new Vector3[4];
	// 在屏幕上显示字的一个矩形框, 两个三角形定义该矩形的四个点
	// 矩形框在屏幕空间坐标系中的四个坐标(pixel坐标)
	// 0 --------- 1
	// |     |     |
	// |-------(原点0)
	// |     |     |
	// 2 --------- 3
	private float x1, y1, x2, y2;
	// UV两个坐标组成的矩形, 将它赋值给ScaleScreenFourPoint各点, 对应该屏幕坐标点
	// 绘制到世界坐标系中的屏幕矩形框内
	// U坐标以横向往右增大, V坐标以纵向往下增大
	// P1(0, 0)坐标点在大图像内左上角, P2(1, 1)坐标点在大图像内右下角
	// 绘制过程中, P2对应该d号屏幕坐标点
	// 对应坐标点如下:
	//           V
	// P1  0 ------------ 1
	// |   |              |
	// / U |              |
	//   	 |              |          ^  Y
	//  	 |              |          |
	//  	 2 ------------ 3          o -> X
	//                     P2

	public int POOL_CAPTICY = 10;	// new出数组对象空间的G.O个数
	/// <summary>
	/// ShowNum uses one entry per character, so the text length must not exceed POOL_CAPTICY.
	/// </summary>
	private GameObject[] gameObjectPool;	// 代表数字的G.O数组
	
	//用到三个数组对象
	private Vector3[] vertices = new Vector3[4];
	/// <summary>
	/// Scratch buffers reused for every mesh built in GengerateMesh.
	/// </summary>
	private int[] tri = new int[6];
	private Vector3[] normals = new Vector3[4];
	private Vector2[] uv = new Vector2[4];
	private Mesh[] meshPools;
	
	// 根据上面介绍的屏幕坐标和UV坐标计算的两个三角形, 将它们用Mesh来写出
	// 在世界坐标系中绘出这两个三角形,前面摄像机POV定义了OpenGL的视野范围, 它对该范围内的东西转化
	// 成为屏幕坐标系中的坐标, 这里是反过来, UI的某个点的屏幕坐标系中的坐标转化成世界坐标系中相应范围内的点
	public float depth = 1;
	// 就是为了确定在其中矩形离pos点多远的(看不到局部的点)
	private void GengerateMesh(Mesh meshpool, GameObject objectPool) {
		// 计算3D中的四个点
		// 02
		// 13
		ScaleScreenFourPoint[0] = new Vector3(UIShowRect.x,
											  UIShowRect.y + UIShowRect.height,
											  depth);
		// Corners 0 and 1 lie at y + height, because screen y grows upward, so they form the top
		// edge.
		ScaleScreenFourPoint[1] = new Vector3(UIShowRect.x + UIShowRect.width,
											  UIShowRect.y + UIShowRect.height,
											  depth);
		ScaleScreenFourPoint[2] = new Vector3(UIShowRect.x,	// UI的坐标是屏幕坐标系中的，要转化为世界坐标系，需要摄像机
											  UIShowRect.y,	// 参数
											  depth);
		ScaleScreenFourPoint[3] = new Vector3(UIShowRect.x + UIShowRect.width,
											  UIShowRect.y,
											  depth);

		// Unprojecting at z = depth puts the quad depth units in front of the camera, covering the
		// given screen rectangle.
		vertices[0] = LookCamera.ScreenToWorldPoint(ScaleScreenFourPoint[0]);
		vertices[1] = LookCamera.ScreenToWorldPoint(ScaleScreenFourPoint[1]);
		vertices[2] = LookCamera.ScreenToWorldPoint(ScaleScreenFourPoint[2]);
		vertices[3] = LookCamera.ScreenToWorldPoint(ScaleScreenFourPoint[3]);
		
		meshpool.vertices = vertices;
		
		// 0--1
		// |\ |
		// | \|
		// 2--3
		tri[0] = 0;
		// Two triangles, 0-2-1 and 2-3-1, share the 2–1 diagonal to cover the quad.
		tri[1] = 2;
		tri[2] = 1;
		
		tri[3] = 2;
		tri[4] = 3;
		tri[5] = 1;
		
		meshpool.triangles = tri;
		
		// Every normal points back toward the camera, the way the quad faces.
		normals[0] = -(LookCamera.transform.forward);// 摄像机面向的正方向, 相当于panel面向的正方向
		normals[1] = -(LookCamera.transform.forward);
		normals[2] = -(LookCamera.transform.forward);
		normals[3] = -(LookCamera.transform.forward);
		meshpool.normals = normals;
		
		// 把屏幕坐标转化成UV的比例
		x1 = UIImageRect.x / PanelSize.x;
		x2 = (UIImageRect.x + UIImageRect.width) / PanelSize.x;
		y1 = UIImageRect.y / PanelSize.y;
		y2 = (UIImageRect.y + UIImageRect.height) / PanelSize.y;
	  			
		// U, V坐标为什么是这样？
		// 和UV定义的坐标系有关系
		//     V
		// 0-----------1
		// |           |
		// | U         |
		// |           |
		// 2-----------3
		uv[0] = new Vector2(x2, y2);	// 三角形0
		uv[1] = new Vector2(x1, y2);
		uv[2] = new Vector2(x2, y1);
		uv[3] = new Vector2(x1, y1);
		meshpool.uv = uv;	// 这儿就将带数字的纹理贴上了
	}
	
	public Material material;
	

	
	public void Hide() {
		// Requires Init to have created the pool.
		for(int i = 0; i < POOL_CAPTICY; i++) {
			gameObjectPool[i].renderer.enabled = false;
		}
	}
	
	public enum NumberAlignment {
		Left,
		Middle,
		Right,
	}
	
	public NumberAlignment align;
	StringBuilder sb = new StringBuilder(50);
	private string strNum;
	
	public void ShowNum(StringBuilder strNum, NumberAlignment align) { // StringBuilder
		if(isInit == false) {
			Init();
		}
		Hide();
		
		int digit;
		int iLen = strNum.Length;
		int offset = 0;
		if(align == NumberAlignment.Left) {	// 向左边靠
			offset = 0;
		} else if(align == NumberAlignment.Middle) {	// 向中间靠
			// Middle example: 3 characters give (int)(-1.5) = -1, so quads sit at -1, 0 and 1
			// widths. Right gives -3, -2 and -1, ending at the parent's origin.
			offset = (int)(-iLen * 0.5f);	// 突出向左边或右边偏移
		} else {	// 向右边靠
			offset = -iLen;
		}
		UIImageRect.y = StartPosition.y;
		for(int i = 0; i < iLen; i++) {
			// 隐藏的东西必须是可见的G.O才能显示,所以一开始就创建出可见的new G.O
			gameObjectPool[i].renderer.enabled = true;
			// 对每个G.O设置标准化的屏幕坐标系的值,不然只能显示一个界面数字,还容易看不到
			gameObjectPool[i].transform.localPosition = Vector3.zero + 
				new Vector3((offset + i) * meshPools[i].bounds.size.x, 0, 0); // 坐标偏移, 突出变化的数字
			// 面板上的依次顺序是从0-9,然后是"-",最后才是"fps",对数字'0'-'9'用x确定在大图中的坐标
			if(strNum[i] > '/' && strNum[i] < ':') {
				digit = System.Int32.Parse(strNum[i].ToString());
				UIImageRect.x = StartPosition.x + digit * UIImageRect.width;
			} else if(strNum[i] == 'm') {
				// fps
				UIImageRect.x = StartPosition.x + 11 * UIImageRect.width;
			} else {
				// '-'
				UIImageRect.x = StartPosition.x + 10 * UIImageRect.width;
			}
			// 利用UVCoordinate计算UV坐标
			
			x1 = UIImageRect.x / PanelSize.x;
			x2 = (UIImageRect.x + UIImageRect.width) / PanelSize.x;
			y1 = UIImageRect.y / PanelSize.y;
			y2 = (UIImageRect.y + UIImageRect.height) / PanelSize.y;
			
			// V is flipped with 1 - y, treating atlas pixel y as measured from the top.
			uv[0] = new Vector2(x1, 1.0f - y1);
			uv[1] = new Vector2(x2, 1.0f - y1);
			uv[2] = new Vector2(x1, 1.0f - y2);
			uv[3] = new Vector2(x2, 1.0f - y2);
			// 长宽一样长的矩形, 在2D中也许需要这样展示数据
			meshPools[i].uv = uv;
		}
	}
	/// <summary>
	/// Same steps as the StringBuilder overload, for a plain string.
	/// </summary>
	public void ShowNum(string strNum, NumberAlignment align) {
		if(isInit == false) {
			Init();
		}
		Hide();
		
		int digit;
		int iLen = strNum.Length;
		int offset = 0;
		if(align == NumberAlignment.Left) {	// 向左边靠
			offset = 0;
		} else if(align == NumberAlignment.Middle) {	// 向中间靠
			offset = (int)(-iLen * 0.5f);	// 突出向左边或右边偏移
		} else {	// 向右边靠
			offset = -iLen;
		}
		UIImageRect.y = StartPosition.y;
		for(int i = 0; i < iLen; i++) {
			// 隐藏的东西必须是可见的G.O才能显示,所以一开始就创建出可见的new G.O
			gameObjectPool[i].renderer.enabled = true;
			// 对每个G.O设置标准化的屏幕坐标系的值,不然只能显示一个界面数字,还容易看不到
			gameObjectPool[i].transform.localPosition = Vector3.zero + 
				new Vector3((offset + i) * meshPools[i].bounds.size.x, 0, 0); // 坐标偏移, 突出变化的数字
			// 面板上的依次顺序是从0-9,然后是"-",最后才是"fps",对数字'0'-'9'用x确定在大图中的坐标
			if(strNum[i] > '/' && strNum[i] < ':') {
				digit = System.Int32.Parse(strNum[i].ToString());
				UIImageRect.x = StartPosition.x + digit * UIImageRect.width;
			} else if(strNum[i] == 'm') {
				// fps
				UIImageRect.x = StartPosition.x + 11 * UIImageRect.width;
			} else {
				// '-'
				UIImageRect.x = StartPosition.x + 10 * UIImageRect.width;
			}
			// 利用UVCoordinate计算UV坐标
			
			x1 = UIImageRect.x / PanelSize.x;
			x2 = (UIImageRect.x + UIImageRect.width) / PanelSize.x;
			y1 = UIImageRect.y / PanelSize.y;
			y2 = (UIImageRect.y + UIImageRect.height) / PanelSize.y;
			
			uv[0] = new Vector2(x1, 1.0f - y1);
			uv[1] = new Vector2(x2, 1.0f - y1);
			uv[2] = new Vector2(x1, 1.0f - y2);
			uv[3] = new Vector2(x2, 1.0f - y2);
			// 长宽一样长的矩形, 在2D中也许需要这样展示数据
			meshPools[i].uv = uv;
		}
	}
	public void ShowNum(int num, NumberAlignment align) {
		// Clears and reuses sb, e.g. -42 becomes "-42", where '-' selects column 10.
		sb.Remove(0, sb.Length);
		sb.Append(num);
		this.ShowNum(sb, align);
	}
	bool isInit = false;
	private void Init() {
		// Without LookCamera it returns and isInit stays false, so the next ShowNum tries again.
		if(isInit == true || LookCamera == null) {
			return;
		}
		// 获取这个Panel的G.OP.O.O的数字材质, "-"符号大图坐标下变为16x18, 加上32x19的数字在大图中的坐标
		// 可以确定纹理中变量数字的UVW坐标
		yScale = Screen.height / ImageScale.STANDARD_SCREEN_HEIGHT; 
		xScale = Screen.width / ImageScale.STANDARD_SCREEN_WIDTH;
		UIShowRect = new Rect(UIScreenRect.x * xScale,	// y的轴向方向是左到右增大, x的方向是下到上增大, 与GUItexture恰好相反
								  UIScreenRect.y * yScale,
								  UIScreenRect.width * xScale,
								  UIScreenRect.height * yScale);
		// http://answers.unity3d.com/questions/44140/what-is-the-relationship-between-unity-screen-pixe.html
		// 查看文档
		
		gameObjectPool = new GameObject[POOL_CAPTICY];
		meshPools = new Mesh[POOL_CAPTICY];
		for(int i = 0; i < POOL_CAPTICY; i++) {
			gameObjectPool[i] = new GameObject();
			gameObjectPool[i].AddComponent<MeshFilter>();
			gameObjectPool[i].AddComponent<MeshRenderer>();
			gameObjectPool[i].renderer.sharedMaterial = material;
			gameObjectPool[i].layer = this.gameObject.layer; // 层
			// A new Mesh is made and assigned only if the filter returns none.
			meshPools[i] = gameObjectPool[i].GetComponent<MeshFilter>().mesh;
			if(meshPools[i] == null) {
				meshPools[i] = new Mesh();
				gameObjectPool[i].GetComponent<MeshFilter>().mesh = meshPools[i];
			}
			// 设置父物体
			gameObjectPool[i].transform.parent = this.gameObject.transform;
			GengerateMesh(meshPools[i], gameObjectPool[i]);
			// 设置成不可见
			gameObjectPool[i].renderer.enabled = false;
		}
		isInit = true;
	}

	void Awake() {
		Init();
	}
}
