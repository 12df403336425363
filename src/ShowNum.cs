/*
 * Draws a number or short string on screen as a row of glyph images, one pooled GUITexture object
 * per character. Awake sets a screen scale against an 800×480 layout and builds a fixed pool of
 * child objects. Each show call first runs Hide to blank every pooled glyph, then hands the text
 * to a numConvertToTextureShow overload. That overload optionally adds thousands commas, lays out
 * each character with getIndexPixelInset, picks its texture and scales its rectangle. Characters
 * beyond the pool size are not drawn.
 */
using UnityEngine;
using System.Text;

public class ShowNum : MonoBehaviour
{
    public enum NumberAlignment
    {
        Left,   ///////////// 左对齐
        Middle, ///////////// 居中对齐
        Right,  ///////////// 右对齐
    }
	
	/// <summary>
	/// Digits '0'–'9' use entries 0–9; ',', '/', ':', '.', '-', '%' and 'k' use entry 10; 'm' and
	/// '$' use entry 11; 'r' uses entry 12. The array therefore needs 13 entries if 'r' can appear.
	/// </summary>
	public Texture[] numberTextures;                        // 显示数字的textures，包含0~9和其他显示用的texture
	
	public string showNum;                                  // 显示的数字
	
	/// <summary>
	/// Given in 800×480 layout units; getScaledPixelInset multiplies it by globalScale only after
	/// each glyph's position has been worked out.
	/// </summary>
	public Rect pixelInset;                                 // 图片左上点，用来计算图片位置
	/// <summary>
	/// Used for the advance and size of any non-digit that is not listed in SpecialChar, except
	/// under Middle alignment, which gives every glyph the same width.
	/// </summary>
	public Rect punctuatePixelInset;                        // ：、；等符号的大小
	public Rect[] specialPixelInset;                        // 不是所有特殊字符的大小都统一
	/// <summary>
	/// The character at position n of this string takes its size from specialPixelInset[n], so that
	/// array needs at least as many entries as this string has characters.
	/// </summary>
	public string SpecialChar;                              // 特殊字符

	/// <summary>
	/// Awake overwrites any value set in the inspector.
	/// </summary>
	public Vector2 globalScale;
	/// <summary>
	/// Read by InitPool in Awake to size the pool, so it must be set before then. Characters past
	/// this count are dropped.
	/// </summary>
	public int POOL_CAPTICY = 10;                           // 性能优化用，最大显示位数

	
	public float space = 0.0f;                              // 数字间距
	
	public bool isAddComma = false;                         // 是否添加逗号
    public NumberAlignment align = NumberAlignment.Left;    // 贴图的对齐方式
	
	/// <summary>
	/// Stays null until Awake runs, so Hide and every show overload need Awake to have run first.
	/// </summary>
	private GameObject[] gameObjectPool;    // 对象池存储gui对象，供性能优化使用
	
	/// <summary>
	/// A reused buffer. Only z varies, taking the z_layer depth, while x and y stay zero so that
	/// the pixel rectangle alone places each glyph.
	/// </summary>
	private Vector3 localPostion;           // 按顺序显示，此变量为保存数字的地址
	private Vector3 localScale;
	private string strNum;                  // 数字转string
	/// <summary>
	/// Shared by the int show overloads, which clear and refill it on every call rather than
	/// building a new string.
	/// </summary>
	private StringBuilder sb = new StringBuilder();

	/// <summary>
	/// Blanks every pooled glyph but keeps the objects. This lets a shorter value drawn afterwards
	/// leave no digits behind from a longer one.
	/// </summary>
	public void Hide() {

        for (int i = 0; i < POOL_CAPTICY; i++)
        {
            GameObject item = gameObjectPool[i];

            item.guiTexture.texture = null;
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
	public void show(int num, int z_layer, NumberAlignment align)
    {
		Hide();
        // Empties the shared builder before the number's digits are appended, so text from the
        // previous call is not kept.
        sb.Remove(0, sb.Length);
        sb.Append(num);
        numConvertToTextureShow(this.gameObject, sb, numberTextures, pixelInset, space, globalScale, isAddComma, align, z_layer, 0);
	}
	
	/// <summary>
	///显示数字对象
    ///调用时，注意显示位置
    ///显示图层
	/// </summary>
	/// <parame name="num">显示的数字</para>
	/// <parame name="z_layer">深度对应的3d层</para>
	/// <parame name="align">对齐方式</para>
	/// <parame name="layer">显示图层，此参数用于UI或Layer层分层显示</para>
    public void show(int num, int z_layer, NumberAlignment align, int layer)
    {
        Hide();
        sb.Remove(0, sb.Length);
        sb.Append(num);
        numConvertToTextureShow(this.gameObject, sb, numberTextures, pixelInset, space, globalScale, isAddComma, align, z_layer, layer);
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
		numConvertToTextureShow(this.gameObject, showNum, numberTextures, pixelInset, space, globalScale, isAddComma, align, z_layer, 0);
	}
	public void show(StringBuilder strNum, int z_layer, NumberAlignment align)
    {
		Hide();
        numConvertToTextureShow(this.gameObject, strNum, numberTextures, pixelInset, space, globalScale, isAddComma, align, z_layer, 0);
	}
	
	/// <summary>
	///显示对象
	/// </summary>
	/// <parame name="parent">消息接收者，将数字位图传入</para>
	/// <parame name="num">显示的数字</para>
	/// <parame name="textures">数字或其他字符位图集合</para>
    /// <parame name="startPixelInset">图片左上点，用来计算图片位置</para>
	/// <parame name="space">数字间距</para>
	/// <parame name="globalScale">2D显示特有偏移量，为缩放倍率</para>
	/// <parame name="isAddComma">是否添加逗号</para>
	/// <parame name="align">对齐方式</para>
	/// <parame name="z_layer">显示深度</para>
	/// <parame name="layer">UI或Layer层分层显示参数</para>
	public void numConvertToTextureShow(GameObject parent, int num, Texture[] textures, Rect startPixelInset, float space,
											Vector2 globalScale, bool isAddComma, NumberAlignment align, int z_layer, int layer)
	{
		// Overwrites the strNum field, then passes that text to the string overload.
		strNum = num.ToString();
		numConvertToTextureShow(parent, strNum, textures, startPixelInset, space, globalScale, isAddComma, align, z_layer, layer);
	}
	
	/// <summary>
	/// Builds the text, then for each character it takes pool slot i, chooses its texture, sets z
	/// depth and zero x/y scale, and assigns the scaled rectangle. Any character not in the mapping
	/// keeps the null texture that Hide left, so it shows nothing but still takes up layout space.
	/// </summary>
	public void numConvertToTextureShow(GameObject parent, string strNum, Texture[] textures, Rect startPixelInset, float space,
											Vector2 globalScale, bool isAddComma, NumberAlignment align, int z_layer, int layer)
	{
		// Commas are added before layout, so they count toward the length, the positions and the
		// pool slots.
		if (isAddComma)
			strNum = addCommaToString(strNum);
		int offset = 0;
        if (NumberAlignment.Left == align)
        {
			offset = 0;
		} 
        else if (NumberAlignment.Middle == align)
        {
			// Integer division truncates toward zero. For "12345", -5 / 2 gives -2, so glyph slots
			// run from -2 to 2 around the start x. Right uses 0 here because getIndexPixelInset
			// shifts it instead.
			offset = -strNum.Length / 2;
		}
        else
        {
			offset = 0;
		}
		Rect buffer = startPixelInset;
		
		GameObject obj;

        for (int i = 0; i < strNum.Length; i++)
        {
			
			// Always computed from the unscaled starting rectangle, so positions do not build up
			// from one glyph to the next.
			buffer = getIndexPixelInset(startPixelInset, i, i+offset, strNum, align);
			
			// Renames pool slot i to "num" plus its character. Past the pool size this returns
			// null and the method exits, so the glyphs already drawn stay and the rest are not
			// shown.
			obj = GetGameObject("num" + strNum[i], i);
			
			if (null == obj) 
				return;
			
			
            // A digit character is turned into its numeric value, which then indexes the texture
            // array.
            if (strNum[i] >= '0' && strNum[i] <= '9')
            {
				obj.guiTexture.texture = textures[int.Parse(strNum[i].ToString())];
			}
			else if (strNum[i] == ',')
            {
                obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == '/')
            {
                obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == ':')
            {
                obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == '.')
            {
                obj.guiTexture.texture = textures[10];
			}
            else if (strNum[i] == '-')
            {
                obj.guiTexture.texture = textures[10];
            }
			else if (strNum[i] == 'm')
            {
                obj.guiTexture.texture = textures[11];
			}
            else if (strNum[i] == '$')
            {
                obj.guiTexture.texture = textures[11];
            }
			else if (strNum[i] == 'r')
            {
                obj.guiTexture.texture = textures[12];
			}
			else if (strNum[i] == '%')
            {
                obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == 'k')
            {
                obj.guiTexture.texture = textures[10];
			}
			
			localPostion.x = 0.0f;
			localPostion.y = 0.0f;
			localPostion.z = z_layer;
			// A zero x/y scale makes the GUITexture take its on-screen size from pixelInset alone,
			// in pixels.
			localScale.x = 0.0f;
			localScale.y = 0.0f;
			localScale.z = 1.0f;
			obj.transform.localPosition = localPostion;
			obj.transform.localScale = localScale;
			
			// With globalScale (2, 2), a rectangle of (10, 20, 30, 40) becomes (20, 40, 60, 80).
			buffer = getScaledPixelInset(buffer, globalScale);
				
			obj.guiTexture.pixelInset = buffer;
		}
	}
	
	/// <summary>
	///显示对象
	/// </summary>
	/// <parame name="parent">消息接收者，将数字位图传入</para>
	/// <parame name="num">显示的数字</para>
	/// <parame name="textures">数字或其他字符位图集合</para>
    /// <parame name="startPixelInset">图片左上点，用来计算图片位置</para>
	/// <parame name="space">数字间距</para>
	/// <parame name="globalScale">2D显示特有偏移量，为缩放倍率</para>
	/// <parame name="isAddComma">是否添加逗号</para>
	/// <parame name="align">对齐方式</para>
	/// <parame name="z_layer">显示深度</para>
	/// <parame name="layer">UI或Layer层分层显示参数</para>
    public void numConvertToTextureShow(GameObject parent, StringBuilder strNum, Texture[] textures, Rect startPixelInset, float space,
											Vector2 globalScale, bool isAddComma, NumberAlignment align, int z_layer, int layer)
	{
		// Same steps as the string overload. The comma path assigns a new builder to the
		// parameter, so the caller's builder keeps its contents.
		if (isAddComma)
			strNum = new StringBuilder(addCommaToString(strNum.ToString()));
		int offset = 0;
        if (NumberAlignment.Left == align)
        {
			offset = 0;
		} 
        else if (NumberAlignment.Middle == align)
        {
			offset = -strNum.Length / 2;
		}
        else
        {
			offset = 0;
		}
		Rect buffer = startPixelInset;
		
		GameObject obj;

        for (int i = 0; i < strNum.Length; i++)
        {
			
			buffer = getIndexPixelInset(startPixelInset, i, i+offset, strNum, align);
			
			obj = GetGameObject("num" + strNum[i], i);
			
			if (null == obj) 
				return;
			
			
            if (strNum[i] >= '0' && strNum[i] <= '9')
            {
				obj.guiTexture.texture = textures[int.Parse(strNum[i].ToString())];
			}
			else if (strNum[i] == ',')
            {
                obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == '/')
            {
                obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == ':')
            {
                obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == '.')
            {
                obj.guiTexture.texture = textures[10];
			}
            else if (strNum[i] == '-')
            {
                obj.guiTexture.texture = textures[10];
            }
			else if (strNum[i] == 'm')
            {
                obj.guiTexture.texture = textures[11];
			}
            else if (strNum[i] == '$')
            {
                obj.guiTexture.texture = textures[11];
            }
			else if (strNum[i] == 'r')
            {
                obj.guiTexture.texture = textures[12];
			}
			else if (strNum[i] == '%')
            {
                obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == 'k')
            {
                obj.guiTexture.texture = textures[10];
			}
			
			localPostion.x = 0.0f;
			localPostion.y = 0.0f;
			localPostion.z = z_layer;
			localScale.x = 0.0f;
			localScale.y = 0.0f;
			localScale.z = 1.0f;
			obj.transform.localPosition = localPostion;
			obj.transform.localScale = localScale;
			
			buffer = getScaledPixelInset(buffer, globalScale);
				
			obj.guiTexture.pixelInset = buffer;
		}
	}

	/// <summary>
	/// Same as the string overload, but each glyph is also made a child of parent, tinted with
	/// color and has its GUITexture enabled.
	/// </summary>
	public void numConvertToTextureShow(GameObject parent, string strNum, Texture[] textures, Rect startPixelInset, float space,
											Vector2 globalScale, bool isAddComma, NumberAlignment align, int z_layer, int layer, Color color)
	{
		if (isAddComma)
			strNum = addCommaToString(strNum);
		int offset = 0;
        if (NumberAlignment.Left == align)
        {
            offset = 0;
        }
        else if (NumberAlignment.Middle == align)
        {
            offset = -strNum.Length / 2;
        }
        else
        {
            offset = 0;
        }
		Rect buffer = startPixelInset;
		
		GameObject obj;

        for (int i = 0; i < strNum.Length; i++)
        {
			
			buffer = getIndexPixelInset(startPixelInset, i, i+offset, strNum, align);
			
			obj = GetGameObject("num" + strNum[i], i);
			
			if (null == obj) 
				return;
			
			// 通过parent.transform改变当前对象的父类为传入参数parent的transform
			obj.transform.parent = parent.transform;

			if (strNum[i] >= '0' && strNum[i] <= '9')
			{
				obj.guiTexture.texture = textures[int.Parse(strNum[i].ToString())];
			}
			else if (strNum[i] == ',')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == '/')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == ':')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == '.')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == '-')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == 'm')
			{
				obj.guiTexture.texture = textures[11];
			}
			else if (strNum[i] == '$')
			{
				obj.guiTexture.texture = textures[11];
			}
			else if (strNum[i] == 'r')
			{
				obj.guiTexture.texture = textures[12];
			}
			else if (strNum[i] == '%')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == 'k')
			{
				obj.guiTexture.texture = textures[10];
			}
			
			localPostion.x = 0.0f;
			localPostion.y = 0.0f;
			localPostion.z = z_layer;
			localScale.x = 0.0f;
			localScale.y = 0.0f;
			localScale.z = 1.0f;
			obj.transform.localPosition = localPostion;
			obj.transform.localScale = localScale;
			
			buffer = getScaledPixelInset(buffer, globalScale);
				
			obj.guiTexture.pixelInset = buffer;
			
			// 添加颜色属性
			obj.guiTexture.color = color;
			// 显示图片对象
			obj.guiTexture.enabled = true;
		}
	}

    /// <summary>
    /// The StringBuilder form of the colored overload, with the same reparenting, tint and enabling
    /// on each glyph.
    /// </summary>
    public void numConvertToTextureShow(GameObject parent, StringBuilder strNum, Texture[] textures, Rect startPixelInset, float space,
											Vector2 globalScale, bool isAddComma, NumberAlignment align, int z_layer, int layer, Color color)
	{
		if (isAddComma)
			strNum = new StringBuilder(addCommaToString(strNum.ToString()));
		int offset = 0;
        if (NumberAlignment.Left == align)
        {
            offset = 0;
        }
        else if (NumberAlignment.Middle == align)
        {
            offset = -strNum.Length / 2;
        }
        else
        {
            offset = 0;
        }
		Rect buffer = startPixelInset;
		
		GameObject obj;

        for (int i = 0; i < strNum.Length; i++)
        {
			
			buffer = getIndexPixelInset(startPixelInset, i, i+offset, strNum, align);
			
			obj = GetGameObject("num" + strNum[i], i);
			
			if (null == obj) 
				return;
			
			// 通过parent.transform改变当前对象的父类为传入参数parent的transform
			obj.transform.parent = parent.transform;

			if (strNum[i] >= '0' && strNum[i] <= '9')
			{
				obj.guiTexture.texture = textures[int.Parse(strNum[i].ToString())];
			}
			else if (strNum[i] == ',')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == '/')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == ':')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == '.')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == '-')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == 'm')
			{
				obj.guiTexture.texture = textures[11];
			}
			else if (strNum[i] == '$')
			{
				obj.guiTexture.texture = textures[11];
			}
			else if (strNum[i] == 'r')
			{
				obj.guiTexture.texture = textures[12];
			}
			else if (strNum[i] == '%')
			{
				obj.guiTexture.texture = textures[10];
			}
			else if (strNum[i] == 'k')
			{
				obj.guiTexture.texture = textures[10];
			}
			
			localPostion.x = 0.0f;
			localPostion.y = 0.0f;
			localPostion.z = z_layer;
			localScale.x = 0.0f;
			localScale.y = 0.0f;
			localScale.z = 1.0f;
			obj.transform.localPosition = localPostion;
			obj.transform.localScale = localScale;
			
			buffer = getScaledPixelInset(buffer, globalScale);
				
			obj.guiTexture.pixelInset = buffer;
			
			// 添加颜色属性
			obj.guiTexture.color = color;
			// 显示图片对象
			obj.guiTexture.enabled = true;
		}
	}

    /////////////////////////////// 动态生成gui对象 ////////////////////////////
    GameObject GetGameObject(string name, int index)
    {
		// Only indices below POOL_CAPTICY map to an object. Any larger index returns null, which
		// the callers treat as the point to stop drawing.
		if (index < POOL_CAPTICY) {
			gameObjectPool[index].name = name;
			return gameObjectPool[index];
		}
		
        return null;
	}

    /// <summary>
    /// Makes POOL_CAPTICY empty objects, each with a GUITexture, on this object's layer and
    /// parented under this object.
    /// </summary>
    private void InitPool()
    {
		gameObjectPool = new GameObject[POOL_CAPTICY];
        for (int i = 0; i < POOL_CAPTICY; i++)
        {
			gameObjectPool[i] = new GameObject();
			gameObjectPool[i].layer = this.gameObject.layer;
			gameObjectPool[i].AddComponent<GUITexture>();
			gameObjectPool[i].transform.parent = this.gameObject.transform;
		}
    }
    //////////////////////////////////////////////////////////////////////////

    Rect getScaledPixelInset(Rect pixelInset, Vector2 globalScale)
    {
		// Scales position and size alike, so the layout grows with the screen while keeping its
		// proportions.
		pixelInset.x *= globalScale.x;
		pixelInset.y *= globalScale.y;
		pixelInset.width *= globalScale.x;
		pixelInset.height *= globalScale.y;
		return pixelInset;
	}
	
    /// <summary>
    /// Uniform step: each index moves x by one glyph width plus the spacing.
    /// </summary>
    Rect getIndexPixelInset(Rect start, int index, float space)
    {
		start.x += start.width * index + space * index;
		return start;
	}

    /// <summary>
    /// indexChar picks the character being sized, and index is its layout slot; the two differ only
    /// under Middle. Left and Right add up the real widths of the characters before it, so narrow
    /// punctuation packs tightly.
    /// </summary>
    Rect getIndexPixelInset(Rect start, int indexChar, int index, string strNum, NumberAlignment align)
    {

        // Middle ignores per-character widths and uses the component's space field, which can be
        // negative for slots left of centre.
        if (NumberAlignment.Middle == align)
        {
			start.x += start.width * index + space * index;
			return start;
		}

        float offset = 0;

        // Adds up the widths of every character except the last. For Right, subtracting this total
        // puts the last glyph's left edge at the starting x.
        for (int i = 0; i < strNum.Length - 1; i++)
        {
            int t = SpecialChar.IndexOf(strNum[i]);

            if (t != -1)
            {
				offset += specialPixelInset[t].width;
			}
            else if (strNum[i] < '0' || strNum[i] > '9')
            {
				offset += punctuatePixelInset.width;
			}
            else
            {
				offset += start.width;
			}
		}
		
        // Moves x past each earlier character using its own width. SpecialChar is checked first,
        // then any non-digit takes the punctuation width, and digits use the starting width.
        for (int i = 0; i < index; i++)
        {
            int t = SpecialChar.IndexOf(strNum[i]);
            if (t != -1)
            {
				start.x += specialPixelInset[t].width;
			}
            else if (strNum[i] < '0' || strNum[i] > '9')
            {
				start.x += punctuatePixelInset.width;
			}
			else
            {
				start.x += start.width;
			}
		}
		
		// Non-digits are drawn at their own width and height, while digits keep the starting
		// rectangle's size.
		int index2 = SpecialChar.IndexOf(strNum[indexChar]);
        if (index2 != -1)
        {
			start.width = specialPixelInset[index2].width;
			start.height = specialPixelInset[index2].height;
		}
        else if (strNum[indexChar] < '0' || strNum[indexChar] > '9')
        {
			start.width = punctuatePixelInset.width;
			start.height = punctuatePixelInset.height;
		}
		
		if (NumberAlignment.Left == align)
        {
			return start;
		}
		// Worked case with digit width 20 and punctuation width 8 for "1,234": the total is
		// 20+8+20+20=68. The '4' advances by 68 and then moves back 68, so it sits exactly at the
		// starting x.
		start.x -= offset;
		return start;
	}

    /// <summary>
    /// The StringBuilder form of the layout above, with the same steps.
    /// </summary>
    Rect getIndexPixelInset(Rect start, int indexChar, int index, StringBuilder strNum, NumberAlignment align)
    {

        if (NumberAlignment.Middle == align)
        {
			start.x += start.width * index + space * index;
			return start;
		}

        float offset = 0;

        for (int i = 0; i < strNum.Length - 1; i++)
        {
            int t = SpecialChar.IndexOf(strNum[i]);

            if (t != -1)
            {
				offset += specialPixelInset[t].width;
			}
            else if (strNum[i] < '0' || strNum[i] > '9')
            {
				offset += punctuatePixelInset.width;
			}
            else
            {
				offset += start.width;
			}
		}
		
        for (int i = 0; i < index; i++)
        {
            int t = SpecialChar.IndexOf(strNum[i]);
            if (t != -1)
            {
				start.x += specialPixelInset[t].width;
			}
            else if (strNum[i] < '0' || strNum[i] > '9')
            {
				start.x += punctuatePixelInset.width;
			}
			else
            {
				start.x += start.width;
			}
		}
		
		int index2 = SpecialChar.IndexOf(strNum[indexChar]);
        if (index2 != -1)
        {
			start.width = specialPixelInset[index2].width;
			start.height = specialPixelInset[index2].height;
		}
        else if (strNum[indexChar] < '0' || strNum[indexChar] > '9')
        {
			start.width = punctuatePixelInset.width;
			start.height = punctuatePixelInset.height;
		}
		
		if (NumberAlignment.Left == align)
        {
			return start;
		}
		start.x -= offset;
		return start;
	}
	
	/// <summary>
	/// Builds the text back to front, putting a comma after every third character and then
	/// reversing. For example "1234567" becomes "765,432,1" and then "1,234,567".
	/// </summary>
	string addCommaToString(string source)
    {
		string buffer = string.Empty;
		
		int j = source.Length - 1;
		int k = 0;
		
		for (int i = j; i >= 0; i--)
        {
			k++;
			buffer += source[i];
			if (k == 3)
            {
				k = 0;	
				// No comma goes at the front, or right after a '+'; for example "+123" stays
				// "+123".
				if( (i-1) >= 0 && source[i-1] != '+')
                {
					buffer += ',';
				}
			}
		}
		
		// Reverses the buffer so the characters read in their original order again.
		string flipBuffer = string.Empty;
        for (int i = buffer.Length - 1; i >= 0; i--)
        {
			flipBuffer += buffer[i];
		}
		return flipBuffer;
	}
	
    void Awake()
    {
		// The ratio of the screen to an 800×480 layout; a 1600×960 screen gives (2, 2).
		globalScale.x = Screen.width / 800.0f;
		globalScale.y = Screen.height / 480.0f;
		
		// Every other member needs the pool, so it is built here before any show call.
		InitPool();
	}
}
