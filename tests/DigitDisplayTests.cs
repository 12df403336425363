/*
 * Checks the scripts that show a string as one image per character from a 13-cell texture sheet.
 * SimplifyShowNum and ShowNum lay out GUITextures from a pool, read here through reflection on the
 * private gameObjectPool field. GameInUIShowNum lays mesh quads whose UVs pick cells from a panel.
 * Cells prints each pooled image's cell and left edge, so placement and pool use can be compared
 * as one string.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class DigitDisplayTests : GameTest
{
    static readonly Texture[] Sheet = new Texture[13];
    /// <summary>
    /// Naming cells "cell0" to "cell12" lets Substring(4) recover the index.
    /// </summary>
    static DigitDisplayTests() { for (int i = 0; i < 13; i++) Sheet[i] = new Texture2D { name = "cell" + i }; }

    static GameObject[] Pool(MonoBehaviour digits) =>
        (GameObject[])digits.GetType().GetField("gameObjectPool", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(digits);

    // Each pooled image's sheet cell and left edge, "." where empty.
    static string Cells(MonoBehaviour digits)
    {
        string s = "";
        foreach (GameObject g in Pool(digits)) s += g.guiTexture.texture == null ? "." : g.guiTexture.texture.name.Substring(4) + "@" + g.guiTexture.pixelInset.x + " ";
        return s;
    }

    [Fact]
    public void PriceShowsOneScaledImagePerCharacterAndHideClearsThem()
    {
        // 1600 by 960 doubles the 800 by 480 layout: the inset 100, 50, 20, 30 becomes 200, 100,
        // 40, 60, so characters sit 40 apart.
        UnityHost.SetScreen(1600, 960);
        var price = Make<SimplifyShowNum>("Price");
        price.numberTextures = Sheet;
        price.pixelInset = new Rect(100, 50, 20, 30);

        price.show("$120", 9, SimplifyShowNum.NumberAlignment.Left);
        // "$" maps to cell 11; four of the ten pooled images are used.
        Assert.Equal("11@200 1@240 2@280 0@320 ......", Cells(price));
        Assert.Equal(new Rect(320, 100, 40, 60), Pool(price)[3].guiTexture.pixelInset);
        // The depth argument becomes the image's z.
        Assert.Equal(9f, Pool(price)[3].transform.localPosition.z);
        price.Hide();
        Assert.Equal("..........", Cells(price));
        NoErrors();
    }

    [Fact]
    public void SimplifyShowNumAlignsRightAndMiddleAndDropsWhatThePoolCannotHold()
    {
        var g = new GameObject("Medals") { active = false };
        var medals = g.AddComponent<SimplifyShowNum>();
        medals.numberTextures = Sheet;
        medals.pixelInset = new Rect(100, 0, 20, 30);
        // Capacity and the wake-up text are set while inactive, so they count when the object
        // activates.
        medals.POOL_CAPTICY = 4;
        medals.isAwakeShow = true;
        medals.awakeShowStr = "12k";
        medals.align = SimplifyShowNum.NumberAlignment.Right;
        g.active = true;
        // Right alignment starts the last character at the anchor 100 and places the others 20
        // apart to its left; "k" is cell 10.
        Assert.Equal("1@60 2@80 10@100 .", Cells(medals));

        // Five digits meet a pool of four, so the 5 is dropped; Middle centres the four that fit
        // on 100, running from 60 to 140.
        medals.show(12345, 3, SimplifyShowNum.NumberAlignment.Middle);
        Assert.Equal("1@60 2@80 3@100 4@120 ", Cells(medals));
        NoErrors();
    }

    [Fact]
    public void ShowNumStepsByEachCharactersOwnWidth()
    {
        var time = Make<ShowNum>("Time");
        time.numberTextures = Sheet;
        time.pixelInset = new Rect(200, 0, 20, 30);
        time.punctuatePixelInset = new Rect(0, 0, 8, 30);
        time.SpecialChar = "m";
        time.specialPixelInset = new[] { new Rect(0, 0, 40, 20) };
        time.space = 5;

        time.show("12:5m", 3, ShowNum.NumberAlignment.Left);
        // Left steps by each character's own width with no space: 20, 20, 8 for the colon, then
        // 20.
        Assert.Equal("1@200 2@220 10@240 5@248 11@268 .....", Cells(time));
        // The special character "m" takes its own 40 by 20 size at its position.
        Assert.Equal(new Rect(268, 0, 40, 20), Pool(time)[4].guiTexture.pixelInset);
        Assert.Equal(new Rect(240, 0, 8, 30), Pool(time)[2].guiTexture.pixelInset);
        time.show("12:5", 3, ShowNum.NumberAlignment.Right);    // the last character starts at the anchor
        Assert.Equal("1@152 2@172 10@192 5@200 ......", Cells(time));
        time.show(123, 3, ShowNum.NumberAlignment.Middle);      // fixed steps of width plus space
        // The middle digit lands on the anchor 200.
        Assert.Equal("1@175 2@200 3@225 .......", Cells(time));
        time.Hide();
        Assert.Equal("..........", Cells(time));
        NoErrors();
    }

    [Fact]
    public void GameInUIShowNumLaysQuadsFromTheSheetAndHideSwitchesThemOff()
    {
        // Inactive so the pool capacity is set before the script wakes.
        var g = new GameObject("Fps") { active = false };
        var fps = g.AddComponent<GameInUIShowNum>();
        fps.LookCamera = Make<Camera>();
        // Cells 32 by 19 on a 512 by 256 panel give 16 cells per row, each 19/256 high in UV.
        fps.UIScreenRect = fps.UIImageRect = new Rect(0, 0, 32, 19);
        fps.PanelSize = new Vector2(512, 256);
        fps.POOL_CAPTICY = 4;
        g.active = true;
        GameObject[] pool = Pool(fps);

        fps.ShowNum("7-m", GameInUIShowNum.NumberAlignment.Left);
        // One quad's width, which is also the step between quads.
        float w = pool[0].GetComponent<MeshFilter>().mesh.bounds.size.x;
        Assert.Equal(new[] { true, true, true, false }, System.Array.ConvertAll(pool, o => o.renderer.enabled));
        float[] cells = { 7, 10, 11 };
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i * w, pool[i].transform.localPosition.x, 4);
            Vector2[] uv = pool[i].GetComponent<MeshFilter>().mesh.uv;
            // The top-left UV is cell/16 at v 1; uv[3] is one cell right and 19/256 down.
            Assert.Equal(new Vector2(cells[i] / 16, 1), uv[0]);
            Assert.Equal(new Vector2((cells[i] + 1) / 16, 1 - 19 / 256f), uv[3]);
        }

        fps.ShowNum(42, GameInUIShowNum.NumberAlignment.Right);  // the last quad ends at the origin
        // Two digits start at −2w and −w, so the second ends at 0.
        Assert.Equal(-2 * w, pool[0].transform.localPosition.x, 4);
        // The third quad, lit by the earlier string, is switched off.
        Assert.False(pool[2].renderer.enabled);
        fps.Hide();
        Assert.False(pool[0].renderer.enabled || pool[1].renderer.enabled);
        NoErrors();
    }
}
