using UnityEngine;

public class FontSelect : MonoBehaviour
{
    public Font[] fonts = new Font[MAX_FONTS_COUNT];
	
	public const int MAX_FONTS_COUNT = 4;
	public const int FONT_MINI = 0;
	public const int FONT_SMALL = 1;
	public const int FONT_MIDDLE = 2;
	public const int FONT_LARGE = 3;
	
    int textSize;

    public void Awake()
    {
        // Widths up to 400 use mini, up to 500 small, up to 800 middle, otherwise large. fonts
        // needs all four slots, indices 0–3, filled.
        if (Screen.width < 401)
            textSize = FONT_MINI;           //mini 400x*
        else if (Screen.width < 501)        //small 500x600
            textSize = FONT_SMALL;
        else if (Screen.width < 801)        //middle 800x600
            textSize = FONT_MIDDLE;
        else                                //large 1000x800
            textSize = FONT_LARGE;

        this.guiText.font = fonts[textSize];
    }

    //if newActivity is true, we'll set this gameobject to active.
    public void setActive(bool newActivity)
    {
        this.gameObject.active = newActivity;
    }
}
