/*
 * A leaner glyph number display. It uses a fixed pool of GUITexture objects built in Awake, with
 * references to their components cached in an array. Each show call blanks the pool, then places
 * each character at a uniform width step from the starting rectangle, aligned left, centred or
 * right. The rectangle is scaled for the screen. It has no comma handling and no per-character
 * sizes, and it can draw a preset string as soon as Awake runs.
 */
using UnityEngine;

public class SimplifyShowNum : MonoBehaviour {
	public enum NumberAlignment
	{
		Left,       ///////////// 左对齐
		Middle,     ///////////// 居中对齐
		Right,      ///////////// 右对齐
	}
	
	public Texture[] numberTextures;                    // 显示数字的textures，包含0~9和其他显示用的texture
	
	public string showNum;                              // 显示的数字

    public Rect pixelInset;                             // 图片左上点，用来计算图片位置

	public Vector2 globalScale;
	/// <summary>
	/// Sets the pool size in Awake; characters past this count are not drawn.
	/// </summary>
	public int POOL_CAPTICY = 10;                       // 各状态需要显示的数字位数不同，以10位显示系统金钱为上限

    /// <summary>
    /// 创建即显示
    /// </summary>
    public bool isAwakeShow = false;
    /// <summary>
    /// Drawn at depth 8 from Awake when isAwakeShow is set.
    /// </summary>
    public string awakeShowStr;
	public NumberAlignment align = NumberAlignment.Left;
	
	private GameObject[] gameObjectPool;                // 对象池存储gui对象，供性能优化使用
    /// <summary>
    /// Holds each pooled object's GUITexture so the draw loop can use it directly.
    /// </summary>
    private GUITexture[] tempTexture;                   // 缓存优化
	
	private Vector3 localPostion;                       // 按顺序显示，此变量为保存数字的地址
	private string strNum;                              // 数字转string

    /// <summary>
    /// 将要显示的东西藏起来
    /// </summary>
    public void Hide()
    {
        // Clears textures but leaves the objects in place, so a shorter value leaves no stale
        // glyphs.
        for (int i = 0; i < POOL_CAPTICY; i++)
        {
			gameObjectPool[i].guiTexture.texture = null;
		}
    }
	
	/// <summary>
	///显示数字对象
    ///调用时，注意显示位置
    ///显示图层
	/// </summary>
	/// <parame name="num">显示的数字</para>
	/// <parame name="z_layer">深度对应的3d层</para>
	/// <parame name="align">对齐方式</para>
    public void show(int strNum, int z_layer, NumberAlignment align)
    {
		Hide();
        showNum = strNum.ToString();
        numConvertToTextureShow(this.gameObject, showNum, numberTextures, pixelInset, globalScale, align, z_layer);
	}
	
	/// <summary>
	///显示字符对象
    ///调用时，注意显示位置
    ///显示图层
	/// </summary>
	/// <parame name="strNum">显示的字符</para>
	/// <parame name="z_layer">对应的3d层</para>
	/// <parame name="align">对齐方式</para>	
    public void show(string strNum, int z_layer, NumberAlignment align)
    {
		Hide();
        showNum = strNum;
        numConvertToTextureShow(this.gameObject, showNum, numberTextures, pixelInset, globalScale, align, z_layer);
	}
	
	/// <summary>
	///显示对象
	/// </summary>
	/// <parame name="parent">消息接收者，将数字位图传入</para>
	/// <parame name="strNum">显示的数字</para>
	/// <parame name="textures">数字或其他字符位图集合</para>
    /// <parame name="startPixelInset">图片左上点，用来计算图片位置</para>
	/// <parame name="globalScale">2D显示特有偏移量，为缩放倍率</para>
	/// <parame name="align">对齐方式</para>
	/// <parame name="z_layer">显示深度</para>
	public void numConvertToTextureShow(GameObject parent, string strNum, Texture[] textures, Rect startPixelInset,
                                            Vector2 globalScale, NumberAlignment align, int z_layer)
    {
		// Every glyph uses the starting rectangle's width, so offset shifts whole glyph slots.
		int offset = 0;
        if (NumberAlignment.Left == align)
        {
			offset = 0;
		} 
        else if (NumberAlignment.Middle == align)
        {
			// (int) truncates toward zero: for length 5, -2.5 becomes -2, giving slots -2 to 2.
			offset = (int)(-strNum.Length * 0.5f);
		}
		else
        {
			// For "123" with width 20, the slots -2, -1 and 0 give shifts of -40, -20 and 0, so
			// the last glyph starts at the starting x.
			offset = -strNum.Length + 1;
		}
		Rect buffer = startPixelInset;
		
		GUITexture obj;

        for (int i = 0; i < strNum.Length; i++)
        {
			
			buffer = getIndexPixelInset(startPixelInset, i+offset);
			
			obj = GetTexture(i);
			
			// This is reached once the string is longer than the pool, and the glyphs already
			// placed stay.
			if (null == obj)
            {
                return;
            }			
			
            if (strNum[i] >= '0' && strNum[i] <= '9')
            {
				obj.texture = textures[int.Parse(strNum[i].ToString())];
			}
			else if (strNum[i] == ',')
            {
				obj.texture = textures[10];
			}
			else if (strNum[i] == '/')
            {
				obj.texture = textures[10];
			}
			else if (strNum[i] == ':')
            {
				obj.texture = textures[10];
			}
			else if (strNum[i] == '.')
            {
				obj.texture = textures[10];
			}
			else if (strNum[i] == '-')
            {
				obj.texture = textures[10];
			}
			else if (strNum[i] == 'm')
            {
				obj.texture = textures[11];
			}
			else if (strNum[i] == '$')
            {
				obj.texture = textures[11];
			}
			else if (strNum[i] == 'r')
            {
				obj.texture = textures[12];
			}
			else if (strNum[i] == '%')
            {
				obj.texture = textures[10];
			}
			else if (strNum[i] == 'k')
            {
				obj.texture = textures[10];
            }
            else
            {
                // Any character that is not mapped falls back to entry 10.
                obj.texture = textures[10];
            }
			
			localPostion.x = 0.0f;
			localPostion.y = 0.0f;
			localPostion.z = z_layer;
			// The depth goes on the pooled object at the same index as the cached texture.
			gameObjectPool[i].transform.localPosition = localPostion;

			buffer = getScaledPixelInset(buffer, globalScale);
				
			obj.pixelInset = buffer;
		}
	}
	
    /////////////////////////////// 动态生成gui对象 ////////////////////////////
    GUITexture GetTexture(int index)
    {
		// An index beyond the pool returns null, and the caller stops drawing there.
		if (index < POOL_CAPTICY)
        {
			return tempTexture[index];
		}
		
		return null;
	}

    private void InitPool()
    {
		gameObjectPool = new GameObject[POOL_CAPTICY];
        tempTexture = new GUITexture[POOL_CAPTICY];
        for (int i = 0; i < POOL_CAPTICY; i++)
        {
			gameObjectPool[i] = new GameObject();
			gameObjectPool[i].layer = this.gameObject.layer;
			gameObjectPool[i].AddComponent<GUITexture>();
			// Cached right after AddComponent so that later draws use this array instead of
			// looking up the component.
			tempTexture[i] = gameObjectPool[i].guiTexture;
			gameObjectPool[i].transform.parent = this.gameObject.transform;
		}
    }
    //////////////////////////////////////////////////////////////////////////

    Rect getScaledPixelInset(Rect pixelInset, Vector2 globalScale)
    {
		pixelInset.x *= globalScale.x;
		pixelInset.y *= globalScale.y;
		pixelInset.width *= globalScale.x;
		pixelInset.height *= globalScale.y;
		return pixelInset;
	}

    Rect getIndexPixelInset(Rect start, int index)
    {
		// For example, with width 20 the slot -2 moves x by -40.
		start.x += start.width * index;
		return start;
	}
	
    void Awake()
    {
		// Any inspector value is replaced by the screen size relative to 800×480.
		globalScale.x = Screen.width / 800.0f;
		globalScale.y = Screen.height / 480.0f;

        InitPool();
		
		if (isAwakeShow) {
			show(awakeShowStr, 8, align);
		}
	}
}
