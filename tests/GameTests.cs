/*
 * Drives the game through a scripted player and checks what it shows. Each test's constructor
 * resets the shared static state, redirects console output into a per-test writer and builds a
 * fresh player. Tests then send action strings ("wait", "click", "press", "move", "release",
 * "key") in order and assert on visibility, component values, the score and counted output lines.
 * Helpers such as ToStage and Drill bundle common opening sequences. Parallel runs are disabled
 * because the score, the first-game flag, reachability and Console.Out are process-wide statics
 * that every test rewrites.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh scene through the example's player, with the static state reset.</summary>
public abstract class Play
{
    /// <summary>
    /// Collects everything written to Console during this test, so Output and Interstitials see
    /// only this test's lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    readonly Player player;

    /// <summary>
    /// Resets state that a previous test may have changed, before the player is built, so the new
    /// scene starts from score 0, a first game and a reachable network.
    /// </summary>
    protected Play()
    {
        MainManager.ScoreGame = 0;
        GlobalData.isFirstGame = true;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Console.SetOut is process-wide, which is one reason the assembly disables test
        // parallelization.
        Console.SetOut(output);
        player = new Player();
    }

    protected string Output => output.ToString();
    /// <summary>
    /// Counts every occurrence in the whole output so far, so an ad shown twice counts 2.
    /// </summary>
    protected int Interstitials => Regex.Matches(Output, "Interstitial shown").Count;

    /// <summary>
    /// Runs the actions one after another through the same player, so timing from "wait" steps
    /// accumulates across calls.
    /// </summary>
    protected void Do(params string[] actions)
    {
        foreach (string action in actions)
            player.Do(action);
    }

    protected static GameObject Find(string name) => Player.Find(name);
    /// <summary>
    /// Uses activeInHierarchy, so an object under a hidden parent counts as not shown even if it is
    /// itself active.
    /// </summary>
    protected static bool Shown(string name) => Find(name).activeInHierarchy;

    /// <summary>
    /// Waits 3 s for loading, which the loading test shows is enough for Stage1 to appear, then 1.2
    /// s after Play for the toolbar. Each page step waits 1.5 s because taps during a page change
    /// are ignored. For example, ToStage(2) clicks Arrows1 twice and ends on ToolsAnimators2.
    /// </summary>
    protected void ToStage(int page = 0)
    {
        Do("wait 3", "click PlayButton", "wait 1.2");
        for (int i = 0; i < page; i++)
            Do("click Arrows1", "wait 1.5");
    }

    /// <summary>
    /// Dragging the tool in slot 0 onto the first hole and waiting 2 s opens HoleGame.
    /// </summary>
    protected void Drill()
    {
        Do("press InventoryObj0", "move ToothHole0", "release", "wait 2");
    }

    /// <summary>
    /// Slot 5 is the spray; dropping it on the stench shows SprayObj and hides the slot until the
    /// spray finishes.
    /// </summary>
    protected void SprayStench()
    {
        Do("press InventoryObj5", "move StenchObj", "release", "wait 1");
    }

    /// <summary>
    /// Clicking CreateTooth after Tool7 opens the X-ray parts game.
    /// </summary>
    protected void OpenXRay()
    {
        Do("click Tool7", "click CreateTooth", "wait 1");
    }
}

public class Jobs : Play
{
    [Fact]
    public void Loading_fills_the_bar_then_shows_the_stage()
    {
        Do("wait 1");
        Assert.InRange(Find("LoadBarImage").GetComponent<Image>().fillAmount, 0.45f, 0.55f);
        Assert.False(Shown("Stage1"));
        Do("wait 2");
        Assert.True(Shown("Stage1"));
        Assert.False(Shown("LoadingWindow"));
    }

    [Fact]
    public void Play_button_swaps_the_chairs_and_shows_the_toolbar()
    {
        Do("wait 3");
        Assert.False(Shown("Toolbar"));
        Do("click PlayButton", "wait 1.2");
        Assert.False(Shown("Chares0"));
        Assert.True(Shown("Chares1"));
        Assert.True(Shown("Toolbar"));
    }

    [Fact]
    public void Arrows_move_between_the_toolbar_pages()
    {
        ToStage(1);
        Assert.False(Shown("ToolsAnimators0"));
        Assert.True(Shown("ToolsAnimators1"));
        Assert.True(Shown("Arrows0"));
        Do("click Arrows1", "wait 1.5");
        Assert.True(Shown("ToolsAnimators2"));
        Assert.False(Shown("Arrows1"));
        Do("click Arrows0", "wait 1.5");
        Assert.True(Shown("ToolsAnimators1"));
        Assert.False(Shown("ToolsAnimators2"));
    }

    [Fact]
    public void Drilling_a_hole_opens_the_star_game_which_seals_it_and_scores()
    {
        ToStage();
        Drill();
        Assert.True(Shown("HoleGame"));
        Assert.False(Shown("ToothHole0"));
        // Sweeping the stars in order with the pointer held fills the seal; the release afterwards
        // lets the game close and score.
        Do("press Star0", "move Star1", "move Star2", "move Star3", "move Star4", "move Star5", "wait 1");
        Assert.True(Find("SealImage").GetComponent<Image>().fillAmount > 0.95f);
        Do("release", "wait 3");
        Assert.False(Shown("HoleGame"));
        Assert.Equal(1, MainManager.ScoreGame);
        Assert.Equal(1, Interstitials);
    }

    [Fact]
    public void Cleaning_fades_dirt_patches_and_dirty_teeth_and_scores_each()
    {
        ToStage();
        Do("press InventoryObj1", "move ToothDirty0", "wait 1");
        Assert.InRange(Find("ToothDirty0").GetComponent<Image>().color.a, 0.1f, 0.5f);
        Do("wait 1.5", "release");
        Assert.False(Shown("ToothDirty0"));
        Assert.Equal(1, MainManager.ScoreGame);
        // DirtyTooth0 is on page 1, hence the page change before the second tool.
        Do("click Arrows1", "wait 1.5", "press InventoryObj3", "move DirtyTooth0", "wait 2.5", "release");
        Assert.False(Shown("DirtyTooth0"));
        Assert.Equal(2, MainManager.ScoreGame);
    }

    [Fact]
    public void Trash_is_removed_and_scores_once_however_long_the_tool_stays()
    {
        ToStage();
        Do("press InventoryObj2", "move ToothTrash0", "wait 1.5", "release");
        Assert.False(Shown("ToothTrash0"));
        Assert.Equal(1, MainManager.ScoreGame);
    }

    [Fact]
    public void A_pulled_rotten_tooth_is_replaced_by_the_one_picked_and_scores()
    {
        ToStage(1);
        Do("press InventoryObj4", "move RottenTooth0", "release", "wait 1.2");
        Assert.False(Shown("RottenTooth0"));
        Assert.True(Shown("NewTooth0"));
        Do("click Option1", "click CloseButton", "wait 1");
        Assert.True(Shown("RottenTooth0"));
        Assert.Equal("Tooth1_1", Find("RottenTooth0").GetComponent<Image>().sprite.name);
        Assert.False(Shown("NewToothManagerObj"));
        Assert.Equal(1, MainManager.ScoreGame);
    }

    [Fact]
    public void Spraying_fades_the_stench_returns_the_tool_and_scores()
    {
        ToStage(1);
        SprayStench();
        Assert.True(Shown("SprayObj"));
        Assert.False(Shown("InventoryObj5"));
        Do("wait 4");
        Assert.False(Shown("StenchObj"));
        Assert.False(Shown("SprayObj"));
        Assert.True(Shown("InventoryObj5"));
        // The spray tool returns to its slot position, checked by its x coordinate.
        Assert.Equal(2f, Find("InventoryObj5").transform.position.x);
        Assert.Equal(1, MainManager.ScoreGame);
    }

    [Fact]
    public void Germs_tapped_under_the_lens_all_go_and_the_game_closes_and_scores()
    {
        ToStage(2);
        Do("click Tool6", "wait 2");
        Transform game = Find("MicrobGame").transform;
        // Each pass moves the lens onto the first child still showing a germ sprite and taps that
        // germ. It stops once the game scores, or after 10 passes so a stuck game fails instead of
        // looping.
        for (int tries = 0; tries < 10 && MainManager.ScoreGame == 0; tries++)
        {
            GameObject germ = Enumerable.Range(0, game.childCount).Select(i => game.GetChild(i).gameObject)
                .First(g => g.GetComponent<Image>().sprite?.name.StartsWith("Microb") == true);
            Vector3 at = germ.transform.position;
            // Invariant formatting keeps a decimal point in the coordinates whatever the current
            // culture, so the player can read them back.
            Do("press LinsTransform", FormattableString.Invariant($"move {at.x} {at.y}"), "release", "click " + germ.name);
        }
        Assert.Equal(1, MainManager.ScoreGame);
        Do("wait 2");
        Assert.False(Shown("MicrobGame"));
        Assert.Equal(1, Interstitials);
    }

    [Fact]
    public void XRay_parts_on_their_slots_make_a_new_tooth_that_fades_in_and_scores()
    {
        ToStage(2);
        OpenXRay();
        Assert.True(Shown("ToothGameObj"));
        for (int i = 0; i < 5; i++)
            Do("press Parts" + i, "move ToothParts" + i, "release");
        Assert.False(Shown("Parts4"));
        Assert.Equal("Close", Find("ToothParts4").GetComponent<Animator>().state);
        Assert.Equal(1, Interstitials);
        Do("wait 3");
        Assert.True(Find("CreateTooth").GetComponent<Image>().color.a > 0.95f);
        // After the new tooth has faded in, its button is disabled so it cannot be pressed again.
        Assert.False(Find("CreateTooth").GetComponent<Button>().enabled);
        Do("wait 2");
        Assert.False(Shown("XRayGame"));
        Assert.Equal(1, MainManager.ScoreGame);
    }

    [Fact]
    public void Braces_straighten_the_teeth_and_score()
    {
        ToStage(2);
        Do("click Tool8", "click Option1", "click CloseButton", "wait 6");
        Assert.Contains("well done", Output);
        Assert.Equal("BracketsUp1", Find("BracketImageUp").GetComponent<Image>().sprite.name);
        // Every one of the six tooth groups must end with no rotation.
        Assert.All(Enumerable.Range(0, 6), i => Assert.True(Find("AllTooths" + i).transform.rotation == Quaternion.identity));
        Assert.Equal(1, MainManager.ScoreGame);
    }

    [Fact]
    public void At_twenty_points_the_finale_plays_once_and_its_restart_reloads_the_stage()
    {
        ToStage();
        // Starting from 19, one trash removal reaches twenty and triggers the finale.
        MainManager.ScoreGame = 19;
        Do("press InventoryObj2", "move ToothTrash0", "wait 1", "release", "wait 2");
        Assert.True(Shown("LevelCompliteObj"));
        Assert.Equal(Find("AllTooths5").transform.position.x, Find("ParticleComplite").transform.position.x);
        // After the finale the score reads -1, not 20.
        Assert.Equal(-1, MainManager.ScoreGame);
        Do("click RestartButton", "wait 1");
        Assert.False(Shown("LevelCompliteObj"));
        Assert.True(Shown("Stage1"));
        Assert.False(Shown("Toolbar"));
        Assert.Equal(1, Interstitials);
        MainManager.ScoreGame = 19;
        // The second round drags to a world point rather than a named object, so the finale check
        // also covers trash removed at a position.
        Do("click PlayButton", "wait 1.2", "press InventoryObj2", "move -0.8 -1", "wait 1", "release", "wait 2");
        Assert.False(Shown("ToothTrash1"));
        Assert.True(Shown("LevelCompliteObj"));
    }

    [Fact]
    public void Each_interstitial_asked_for_is_shown_as_the_next_one_loads()
    {
        ToStage(2);
        // Two braces rounds in a row each ask for an interstitial. The count reaches 2 only after
        // the second round starts, because an interstitial is shown when the next one loads.
        Do("click Tool8", "click Option0", "click CloseButton", "wait 6");
        Do("click Tool8", "click Option1", "click CloseButton", "wait 1");
        Assert.Equal(2, Interstitials);
        Assert.Contains("Interstitial shown: ca-app-pub-3940256099942544/1033173712", Output);
    }

    [Fact]
    public void Key_D_deletes_the_saved_data()
    {
        Do("key D");
        Assert.Contains("Delete all data", Output);
    }
}

public class Rules : Play
{
    [Fact]
    public void Without_network_the_notice_shows_loading_stops_and_the_reload_skips_the_bar()
    {
        // Set after the constructor, which had made the network reachable.
        Application.internetReachability = NetworkReachability.NotReachable;
        // The notice is still hidden at 0.9 s and shown by 1.1 s, so it appears about one second
        // in.
        Do("wait 0.9");
        Assert.False(Shown("NoNetwork"));
        Do("wait 0.2");
        Assert.True(Shown("NoNetwork"));
        Do("wait 5");
        Assert.False(Shown("Stage1"));
        Do("click RestartButton", "wait 0.5");
        Assert.True(Shown("Stage1"));
        Assert.False(Shown("LoadingWindow"));
        // A fill of zero shows the reload after the notice skipped the bar instead of filling it.
        Assert.Equal(0f, Find("LoadBarImage").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void Stars_out_of_order_are_ignored()
    {
        ToStage();
        Drill();
        ToothGameManager stars = Find("HoleGame").GetComponent<ToothGameManager>();
        // Star1 is not the first target, so the sweep does not advance past zero.
        Do("press Star1", "move Star2");
        Assert.Equal(0, stars.numberTargetStar);
        // Star0 advances the target to 1. Star2 then skips Star1 and is ignored, leaving 1.
        Do("move Star0", "move Star2");
        Assert.Equal(1, stars.numberTargetStar);
    }

    [Fact]
    public void A_germ_far_from_the_lens_cannot_be_tapped()
    {
        ToStage(2);
        // The lens is dragged to (8, 4) and the last germ is tapped, which the test takes to be
        // far from the lens.
        Do("click Tool6", "wait 2", "press LinsTransform", "move 8 4", "release");
        Transform game = Find("MicrobGame").transform;
        GameObject germ = game.GetChild(game.childCount - 1).gameObject;
        Do("click " + germ.name);
        // The player writes this line when a click reaches no handler, and the germ keeps its germ
        // sprite.
        Assert.Contains("nothing took the tap on " + germ.name, Output);
        Assert.StartsWith("Microb", germ.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void An_XRay_part_dropped_off_its_slot_goes_back_and_scores_nothing()
    {
        ToStage(2);
        OpenXRay();
        Do("press Parts0", "move ToothParts1", "release");
        Assert.True(Shown("Parts0"));
        // The part dropped on the wrong slot returns to its home height of -3, and its own slot
        // never plays "Close".
        Assert.Equal(-3f, Find("Parts0").transform.position.y);
        Assert.Null(Find("ToothParts0").GetComponent<Animator>().state);
    }

    [Fact]
    public void Tools_cannot_be_dragged_while_the_spray_is_shown_or_the_braces_are_fitted()
    {
        ToStage(1);
        SprayStench();
        Do("press InventoryObj3", "move DirtyTooth0");
        // Compared to 3 decimals: the tool staying at its home height of -4.2 means the drag was
        // refused.
        Assert.Equal(-4.2f, Find("InventoryObj3").transform.position.y, 3);
        Do("release", "wait 4", "click Arrows1", "wait 1.5", "click Tool8", "click Option0", "click CloseButton");
        // While the braces are being fitted, WaitObj shows and dragging is refused again.
        Do("wait 1", "click Arrows0", "wait 1.5", "press InventoryObj3", "move DirtyTooth0");
        Assert.True(Shown("WaitObj"));
        Assert.Equal(-4.2f, Find("InventoryObj3").transform.position.y, 3);
    }

    [Fact]
    public void A_page_change_ignores_taps_until_it_ends()
    {
        ToStage();
        // The second click comes 0.7 s into a 1.5 s page change, so it is ignored and the toolbar
        // stays on page 1.
        Do("click Arrows1", "wait 0.7", "click Arrows1", "wait 2");
        Assert.True(Shown("ToolsAnimators1"));
        Assert.False(Shown("ToolsAnimators2"));
    }
}
