// The game's jobs and the rules that they rest on, played through the example's scene, its clicks
// and its mouse. The engine stand-in is static, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts its own scene with Start, then drives it through clicks, mouse commands and
/// waits, and checks the drawing, panels, PlayerPrefs and printed output.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything written to the console once Start redirects it here, so Printed can
    /// count ad, analytics and share messages.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Set by Start, which every test calls before touching it.
    /// </summary>
    Scene scene;

    /// <summary>A clean scene on fresh PlayerPrefs, with one value saved as an earlier run leaves it.</summary>
    void Start(string savedKey = "unlockedlevel", int savedValue = 0)
    {
        // Redirecting before the scene is built means messages printed while it starts are
        // captured too.
        Console.SetOut(output);
        // Clearing before the scene exists stops values from an earlier test leaking in; the
        // single SetInt then seeds the one key a test needs, e.g. unlockedlevel 1 opens both level
        // buttons.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt(savedKey, savedValue);
        scene = new Scene();
    }

    /// <summary>Presses on the first dot, drags through the others and lets go.</summary>
    void Trace(string tags)
    {
        // Each character is one dot's tag, so "CAB" presses on C, drags to A, then to B.
        for (int k = 0; k < tags.Length; k++)
        {
            // First throws when no dot has the tag, failing the test at once.
            Vector3 dot = scene.drawLine.point_objects.First(point => point.tag == tags[k].ToString()).transform.position;
            // Invariant formatting keeps a period as the decimal point whatever the machine's
            // culture; the first dot is a press and the rest are drags.
            scene.Command(FormattableString.Invariant($"{(k == 0 ? "down" : "move")} {dot.x} {dot.y}"));
        }
        scene.Command("up");
    }

    string[] Drawn() => scene.drawLine.checkedPathString.ToArray();
    SpriteRenderer PathSprite(string key) => scene.drawLine.possiblePathObject.First(path => path.tag == key).GetComponent<SpriteRenderer>();
    /// <summary>
    /// Splitting on the text gives one more piece than there are matches, so "a x a" split on "a"
    /// gives three pieces and two matches.
    /// </summary>
    int Printed(string text) => output.ToString().Split(text).Length - 1;

    [Fact]
    public void StartOpensTheSavedLevelsAndPicksAColour()
    {
        Start("unlockedlevel", 1);
        GameObject[] buttons = scene.ui.levelButtonArray;
        // Child 0 is the label and child 1 the star; the opened first level shows a golden star,
        // the second a white one.
        Assert.Equal(new[] { "1", "2" }, buttons.Select(button => button.transform.GetChild(0).GetComponent<Text>().text));
        Assert.All(buttons, button => Assert.True(button.GetComponent<Button>().interactable));
        Assert.Equal(new[] { "GoldenStar", "WhiteStar" }, buttons.Select(button => button.transform.GetChild(1).GetComponent<Image>().sprite.name));
        Assert.Contains(scene.drawLine.lineColor, scene.drawLine.lineColorsArray);
    }

    [Fact]
    public void ALevelButtonLoadsItsLevelOnceOpen()
    {
        Start();
        // Click returns false for a locked level; with unlockedlevel 0 only level 1 opens.
        Assert.False(scene.Click("2"));
        Assert.True(scene.Click("1"));
        Assert.True(scene.ui.gamePlayPanal.activeSelf);
        Assert.Equal(new[] { "A", "B", "C", "D" }, scene.drawLine.point_objects.Select(point => point.tag));
        Assert.Equal(new[] { "AB", "BC", "CA", "CD" }, scene.drawLine.possiblePathObject.Select(path => path.tag));
        // CA is a path but AC is listed as not possible, so a key is an ordered pair of dots.
        Assert.Equal(new[] { "AC" }, scene.drawLine.notPossibalPathString);
    }

    [Fact]
    public void DrawingFromDotToDotColoursEachPath()
    {
        Start();
        scene.Click("1");
        Trace("CAB");
        Assert.Equal(new[] { "CA", "AB" }, Drawn());
        Assert.Equal(scene.drawLine.lineColor, PathSprite("AB").color);
    }

    [Fact]
    public void TheLineSnapsBackAtABlockedWayADotWithNoPathAndADrawnPath()
    {
        Start();
        scene.Click("1");
        // AC is a blocked way, so nothing is recorded.
        Trace("AC");
        Assert.Empty(Drawn());
        // B to D has no path, and AB ends up drawn although it is traced as B to A; afterwards B
        // is the only dot with its first child shown.
        Trace("BDA");
        Assert.Equal(new[] { "AB" }, Drawn());
        Assert.Equal(new[] { "B" }, scene.drawLine.point_objects.Where(point => point.transform.GetChild(0).gameObject.activeSelf).Select(point => point.tag));
    }

    [Fact]
    public void ADoubleLineCountsOnlyAfterItsSecondPass()
    {
        Start("unlockedlevel", 1);
        scene.Click("2");
        // On level 2 AB needs two passes: the first only makes it solid in the double-line colour
        // and draws nothing.
        Trace("AB");
        Assert.Empty(Drawn());
        Assert.Equal(scene.drawLine.doubleLineColor, PathSprite("AB").color);
        Assert.Equal("line", PathSprite("AB").sprite.name);
        // The second pass over AB comes last, and only then does AB join the drawn list and take
        // the line colour.
        Trace("BCAB");
        Assert.Equal(new[] { "BC", "CA", "AB" }, Drawn());
        Assert.Equal(scene.drawLine.lineColor, PathSprite("AB").color);
    }

    [Fact]
    public void UndoTakesBackOnePassAtATime()
    {
        Start("unlockedlevel", 1);
        scene.Click("2");
        // Undo with nothing drawn leaves the undo list empty.
        scene.Click("Undo");
        Assert.Empty(scene.drawLine.undoCheckedPathString);
        Trace("ABCAB");
        // One undo removes only the second pass over AB, so AB returns to the double-line colour
        // while BC and CA stay.
        scene.Click("Undo");
        Assert.Equal(new[] { "BC", "CA" }, Drawn());
        Assert.Equal(scene.drawLine.doubleLineColor, PathSprite("AB").color);
        scene.Click("Undo");
        scene.Click("Undo");
        // Three more undos take back CA, BC and the first pass, leaving AB dotted and back in
        // tempDoubleLinePathString.
        scene.Click("Undo");
        Assert.Empty(Drawn());
        Assert.Equal("dotted", PathSprite("AB").sprite.name);
        Assert.NotEqual(scene.drawLine.doubleLineColor, PathSprite("AB").color);
        Assert.Equal(new[] { "AB" }, scene.drawLine.tempDoubleLinePathString);
        // A double line traced against its key's order is undone as a double line too.
        Trace("ACBA");
        // The undo takes back the single pass over BA, so tracing BA again is again a first pass
        // and only AC and CB stay drawn.
        scene.Click("Undo");
        Trace("BA");
        Assert.Equal(new[] { "AC", "CB" }, Drawn());
    }

    [Fact]
    public void RestartAsksFirstAndNoKeepsTheDrawing()
    {
        Start();
        scene.Click("1");
        Trace("CA");
        scene.Click("Reset");
        // Reset only opens the confirm panel and hides play; the drawing stays until Yes.
        Assert.True(scene.ui.RestartPanal.activeSelf);
        Assert.False(scene.ui.gamePlayPanal.activeSelf);
        scene.Click("No");
        Assert.Equal(new[] { "CA" }, Drawn());
        scene.Click("Reset");
        scene.Click("Yes");
        Assert.Empty(Drawn());
        Assert.True(scene.ui.gamePlayPanal.activeSelf);
        Assert.NotEqual(scene.drawLine.lineColor, PathSprite("CA").color);
    }

    [Fact]
    public void AHintWalksTheHandAndIsSavedThenTheNextLevelPlays()
    {
        Start("unlockedlevel", 1);
        scene.Click("2");
        scene.Click("Hint");
        // After a second the hand is shown away from the first hint dot and the hint button is
        // disabled.
        Scene.Wait(1);
        Assert.True(scene.drawLine.HandObject.activeSelf);
        Assert.NotEqual(scene.drawLine.HintObjects[0].transform.position, scene.drawLine.HandObject.transform.position);
        Assert.False(scene.ui.gamePlayPanal_HitButton.interactable);
        // On fresh PlayerPrefs the count saved under hitValue reads 4 after this hint.
        Assert.Equal(4, PlayerPrefs.GetInt("hitValue"));
        // Eight more seconds end the walk, so the hand hides and level 1 plays normally.
        Scene.Wait(8);
        Assert.False(scene.drawLine.HandObject.activeSelf);
        scene.Click("1");
        Trace("CA");
        Assert.Equal(new[] { "CA" }, Drawn());
    }

    [Fact]
    public void WithNoHintsLeftTheWatchVideoPanelAddsOne()
    {
        Start("hitValue", 0);
        scene.Click("1");
        scene.Click("Hint");
        Assert.True(scene.ui.WatchVideoPanal.activeSelf);
        Assert.False(scene.drawLine.HandObject.activeSelf);
        // Watch closes the panel and grants one hint, shown and saved as 1.
        scene.Click("Watch");
        Assert.False(scene.ui.WatchVideoPanal.activeSelf);
        Assert.Equal("1", scene.drawLine.HitText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("hitValue"));
    }

    [Fact]
    public void AWinSavesTheProgressOpensTheNextLevelAndAsksForAnAd()
    {
        Start();
        scene.Click("1");
        // CA, AB, BC and CD cover every path of level 1, which wins it.
        Trace("CABCD");
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedlevel"));
        Assert.True(scene.ui.levelButtonArray[1].GetComponent<Button>().interactable);
        Assert.False(scene.ui.GameoverPanal.activeSelf);
        // Progress is saved at once, but the game-over panel waits until 2.1 seconds pass.
        Scene.Wait(2.1f);
        Assert.True(scene.ui.GameoverPanal.activeSelf);
        Assert.False(scene.ui.gamePlayPanal.activeSelf);
        Assert.Equal(2, Printed("Interstitial failed to load: no ad network"));
        Assert.True(scene.Click("Next"));
        // Next loads level 2 with an empty drawing.
        Assert.Equal(new[] { "AB", "BC", "CA", "BD" }, scene.drawLine.possibalPathString);
        Assert.Empty(Drawn());
    }

    [Fact]
    public void FinishingTheLastLevelShowsTheFinalPanelAndSendsTheEventOnce()
    {
        Start("unlockedlevel", 1);
        for (int round = 0; round < 2; round++)
        {
            scene.Click("2");
            // The full trace of level 2 includes both passes over AB.
            Trace("ABCABD");
            Scene.Wait(1.1f);
            Assert.True(scene.ui.finalGameoverPanal.activeSelf);
        }
        // Winning the last level twice sends the completion event only once.
        Assert.Equal(1, Printed("analytics event: All_Level_Completed"));
    }

    [Fact]
    public void ALevelExportedByLevelGeneraterIsReadBack()
    {
        Start();
        foreach (string command in new[] { "point P 1 2", "point Q 1 -2", "path PQ 1 0 90", "arrow 1 0.5 90", "export Level_9 PQ QP - P,Q" })
            scene.Command(command);
        // Called directly with the level number as text, not through Click.
        scene.ui.Level_ButtonClick("9");
        Assert.Equal(new[] { "P", "Q" }, scene.drawLine.point_objects.Select(point => point.tag));
        Assert.Equal(new Vector3(1, -2, 0), scene.drawLine.point_objects[1].transform.position);
        Assert.Equal(new[] { "PQ" }, scene.drawLine.possiblePathObject.Select(path => path.tag));
        Assert.Equal(new[] { "QP" }, scene.drawLine.notPossibalPathString);
        Assert.Equal(scene.drawLine.point_objects, scene.drawLine.HintObjects);
        // Four children, the count of items placed by the commands above.
        Assert.Equal(4, LevelReader.instance.parent.transform.childCount);
    }

    [Fact]
    public void ShareSendsItsText()
    {
        Start();
        scene.Click("Share");
        // Share prints its text once.
        Assert.Equal(1, Printed("shared: Native Sharing Test"));
    }
}
