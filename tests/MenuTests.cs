/*
 * Plays the menu flow from a fresh start. It checks the windows each button opens, the banner show
 * and hide lines, the advert group event, the music and sound options as they reach locks and the
 * pause window, level buttons locked by the maxOpenedLevel preference, and the layout on a 4:3
 * screen. Counts are taken over the whole captured output since the test began.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Menu, options, level select and the 4:3 layout, played from the start.
/// </summary>
public class MenuTests : PlayTest
{
    [Fact]
    public void MenuOpensGameLevelsAndSettings()
    {
        Start();
        // One frame after start, the menu is the only open window.
        Assert.EndsWith("windows: _menu", Run("frame"));
        Assert.EndsWith("windows: _game", Click("_menu/_play"));
        Assert.Equal(1, Count("banner shown"));
        Assert.EndsWith("windows: _menu", Click("_game/_pause", "_pause/_menu"));
        Assert.EndsWith("windows: _levels", Click("_menu/_levels"));
        Assert.EndsWith("windows: _options", Click("_levels/_back", "_menu/_settings"));
        Assert.EndsWith("windows: _menu", Click("_options/_back"));
        // Four hide lines are expected across the whole walk through pause, levels and options.
        Assert.Equal(4, Count("banner hidden"));
    }

    [Fact]
    public void AdvertGroupIsChosenAndSentOnce()
    {
        Start();
        Click("_menu/_settings", "_options/_back");
        // The event carries the group stored under "group", and no second GAME.adv line appears
        // after returning to the menu.
        Assert.Equal(1, Count("event GAME.adv {\"User Group\":" + PlayerPrefs.GetInt("group") + "}"));
        Assert.Equal(1, Count("GAME.adv"));
    }

    [Fact]
    public void OptionsToggleMusicAndSilenceLockSounds()
    {
        Start();
        Click("_menu/_settings", "_options/_music", "_options/_sound");
        Assert.Contains("hidden", Show("_options/_music/_on"));
        Assert.Contains("shown", Show("_options/_sound/_off"));
        // With music switched off, the music keeps playing at volume 0.
        Assert.Contains("plays Root/_music at volume 0", Output);
        Click("_options/_back", "_menu/_play", "_game/room1/code", "_codeLock/_digits/1");
        // With sound off, a digit click plays no lock sound but still reaches the display.
        Assert.DoesNotContain("plays Root/_codeLock", Output);
        Assert.Contains("\"1\"", Show("_codeLock/_display"));
        Click("_codeLock/_background", "_game/_pause");
        // The pause window shows the same sound and music states set in the options.
        Assert.Contains("hidden", Show("_pause/_sound/_on"));
        Assert.Contains("hidden", Show("_pause/_music/_on"));
    }

    [Fact]
    public void LevelsOpenUpToMaxOpenedLevel()
    {
        Start();
        Click("_menu/_levels");
        Assert.Contains("text \"2\"", Show("_levels/_levels/1/_number"));
        // Button index 1 is labelled "2" and stays locked while maxOpenedLevel is below 1, so
        // clicking it leaves the levels window open.
        Assert.Contains("shown", Show("_levels/_levels/1/_lock"));
        Assert.EndsWith("windows: _levels", Click("_levels/_levels/1"));

        PlayerPrefs.SetInt("maxOpenedLevel", 1);
        // Reopening the levels window picks up the new preference and unlocks button 1.
        Click("_levels/_back", "_menu/_levels");
        Assert.Contains("hidden", Show("_levels/_levels/1/_lock"));
        Assert.EndsWith("windows: _game", Click("_levels/_levels/1"));
        Assert.Contains("shown", Show("_game/room2"));
        Assert.Contains("hidden", Show("_game/room1"));
    }

    [Fact]
    public void FourByThreeLayoutMovesOnce()
    {
        // At 1024 by 768, the menu and levels windows are each opened more than once. The expected
        // positions show a single layout shift, not one added on each opening.
        Start(1024, 768);
        Click("_menu/_settings", "_options/_back", "_menu/_levels", "_levels/_back", "_menu/_levels");
        Assert.Contains("at (0, -60, 0)", Show("_menu/_logo"));
        Assert.Contains("at (-30, -30, 0)", Show("_levels/_buttonBack"));
        Assert.Contains("at (0, -65, 0)", Show("_options/_logo"));
    }
}
