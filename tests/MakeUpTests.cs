/*
 * Drives the make-up stage of GamePlay: choosing items by name, painting lipstick and erasing it,
 * and painting face masks through their brushes. Each test goes through MakeUp, which starts a
 * fresh run, sets the face paint theme static before GamePlay loads and then moves one stage on.
 * Results are read back from pixels of the face quad's texture and from the paint progress value.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MakeUpTests
{
    /// <summary>
    /// Colour of face pixels that no tool has painted.
    /// </summary>
    static readonly Color Skin = new Color(1f, 0.8f, 0.6f);

    static void MakeUp(int theme = 0)
    {
        Game.Start();
        Constants.FacePaintTheme = theme;
        Game.Load("GamePlay");
        Game.NextStages(1);
    }

    static Color Pixel(int x, int y)
    {
        // Reads one pixel of the face quad's texture; the cast assumes that its main texture is a
        // Texture2D.
        return ((Texture2D)Game.Get<MeshRenderer>("Face").material.mainTexture).GetPixel(x, y);
    }

    /// <summary>
    /// Painted share for the current brush, as the progress bar holds it; it reads 0 again once a
    /// brush is done.
    /// </summary>
    static float Progress => PaintManager.Instance.progressManager.value;

    /// <summary>
    /// Five stamps of the brush across the face, 41 columns each, apart from one another.
    /// </summary>
    static void PaintAcross(string brush)
    {
        // Five stamps of 41 columns make 205, more than the 200 columns that progress is measured
        // against, and the tests expect the brush to be finished after them.
        foreach (string dx in new[] { "-1.6", "-0.9", "-0.2", "0.5", "1.2" })
            Game.Do("drag " + brush + " Face " + dx + " 0");
    }

    [Fact]
    public void MakeUpItemsAreChosenByNameAndMirroredOntoTheDressUpCharacter()
    {
        MakeUp();
        Game.Do("click Hair", "click Hair-2");
        Assert.Equal("Hair-2", Game.Get<MeshRenderer>("HairQuad").material.mainTexture.name);
        Assert.Equal("Hair-2", DressUPManager.Instance.HairQuad.GetComponent<MeshRenderer>().material.mainTexture.name);
        Assert.Contains("[particles] HairSparkles", Game.Log);
        Game.Do("click Eyes", "click Eye-Green");
        // Opening Eyes closes the hair items, so Hair-2 can no longer be found.
        Assert.False(Game.Shown("Hair-2"));
        Assert.Equal("Eye-Green", Game.Get<SpriteRenderer>("EyeBall-Right").sprite.name);
        Assert.Equal("Eye-Green", DressUPManager.Instance.EyeBallSpriteRenderer2.GetComponent<SpriteRenderer>().sprite.name);
        Game.Do("click HeadPiece", "click Tiara", "click EarPiece", "click Earring-2", "click NeckPiece", "click Necklace-1");
        Assert.Equal("Tiara", DressUPManager.Instance.HeadPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Earring-2", Game.Get<SpriteRenderer>("EarPiece").sprite.name);
        Assert.Equal("Necklace-1", DressUPManager.Instance.NeckPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("[particles] NecklaceSparkles", Game.Log);
        Assert.Contains("[sound] ActivityDone", Game.Log);
    }

    [Fact]
    public void LipstickPaintsADiscOfItsFaceTextureWhileHeldAndTheEraserRestoresTheFace()
    {
        MakeUp();
        Game.Do("click Lips", "click Lipstick-Red");
        Assert.False(Game.Shown("LipsSprite"));
        Assert.True(Game.Shown("LipstickTool"));
        ((Texture2D)MakeUPManager.Instance.LipstickFaceTextures[0]).SetPixel(140, 120, Color.blue);
        // Dragging without a press paints nothing, so the centre keeps the skin colour.
        Game.Do("drag LipstickTool Face");
        Assert.Equal(Skin, Pixel(128, 128));
        Game.Do("press LipstickTool", "drag LipstickTool Face", "release");
        Assert.Equal(Color.red, Pixel(128, 128));
        // (140, 120) lies about 14.4 pixels from the centre (128, 128), inside the disc, and comes
        // out blue. A pixel 19 to the right is red, and 21 to the right or 21 below is skin, so
        // the disc's radius lies between 19 and 21.
        Assert.Equal(Color.blue, Pixel(140, 120));
        Assert.Equal(Color.red, Pixel(128 + 19, 128));
        Assert.Equal(Skin, Pixel(128 + 21, 128));
        Assert.Equal(Skin, Pixel(128, 128 - 21));
        // The eraser also hides the lipstick tool and brings back the skin colour where the
        // lipstick had painted.
        Game.Do("click Eraser", "press EraserTool", "drag EraserTool Face", "release");
        Assert.False(Game.Shown("LipstickTool"));
        Assert.Equal(Skin, Pixel(128, 128));
    }

    [Fact]
    public void OnlyTheChosenThemesMasksAreShown()
    {
        MakeUp(2);
        Game.Do("click FacePaint");
        // Theme 2 shows only the HighSchool masks; the other three mask sets stay hidden.
        Assert.True(Game.Shown("HighSchoolMasks"));
        Assert.False(Game.Shown("AnimalMasks") || Game.Shown("HalloweenMasks") || Game.Shown("SuperHeroMasks"));
    }

    [Fact]
    public void AMaskIsPaintedThroughItsThreeBrushesByDistinctColumns()
    {
        MakeUp(1);
        Game.Do("click FacePaint", "click Halloween-3");
        Assert.True(Game.Shown("Brush1") && !Game.Shown("Brush2"));
        Assert.Equal(0f, Progress);
        Game.Do("click Brush1", "press Brush1");
        Assert.Equal("Halloween-3", PaintManager.Instance.sourceTexture.name);
        Assert.Equal("Halloween-3-Hint", Game.Get<Image>("MaskHint").sprite.name);
        // Two stamps at the same place count their 41 columns once: 41 / 200 = 0.205.
        Game.Do("drag Brush1 Face", "drag Brush1 Face");
        Assert.Equal(41f / 200, Progress, 4);
        PaintAcross("Brush1");
        Assert.False(Game.Shown("Brush1"));
        Assert.True(Game.Shown("Brush2"));
        Assert.Equal(0f, Progress);
        Assert.Contains("[particles] MaskSparkles", Game.Log);
        // Brush2 paints nothing until it is clicked, so the pixel at (128, 160) stays skin.
        Game.Do("drag Brush2 Face 0 0.5");
        Assert.Equal(Skin, Pixel(128, 160));
        Game.Do("click Brush2");
        Assert.Equal("Halloween-3-Brush2", PaintManager.Instance.sourceTexture.name);
        PaintAcross("Brush2");
        Assert.Equal(Color.green, Pixel(128, 128));
        Game.Do("click Brush3");
        PaintAcross("Brush3");
        Assert.False(Game.Shown("Brush3"));
        // After the third brush the mask is finished and the progress bar hides.
        Assert.False(Game.Shown("MaskProgressBar"));
        Assert.Equal(Color.blue, Pixel(128, 128));
    }
}
