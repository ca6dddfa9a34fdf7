/*
 * Plays the game screen through PlayTest's commands, starting a fresh host in each test and
 * checking either the window list that a click prints or the state that `show` reports for an
 * object. The tests cover merging picked-up parts in the backpack cells, opening the pause window,
 * the two outcomes of the tips window and the path from a solved room to the next level.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The game screen: backpack, pause, hints and the level end.
/// </summary>
public class GameTests : PlayTest
{
    [Fact]
    public void TwoPartsPickedUpBuildTheThingIntoCellZero()
    {
        Start();
        Click("_menu/_play", "_game/room1/handle", "_game/room1/blade");
        Assert.Contains("hidden", Show("_game/room1/handle"));
        Assert.Contains("sprite \"blade\"", Show("_game/_cells/1/_thing"));
        // Selecting cell 0 and then clicking cell 1 merges the two parts into the selected cell.
        // Cell 1 is left with an empty sprite and the selection mark is cleared.
        Click("_game/_cells/0");
        Assert.Contains("shown", Show("_game/_cells/0/_selected"));
        Click("_game/_cells/1");
        Assert.Contains("sprite \"knife\"", Show("_game/_cells/0/_thing"));
        Assert.Contains("sprite \"\"", Show("_game/_cells/1/_thing"));
        Assert.Contains("hidden", Show("_game/_cells/0/_selected"));
    }

    [Fact]
    public void PauseOpensByButtonAndByEscape()
    {
        Start();
        Click("_menu/_play");
        // Click returns only what its last command printed, and that output ends with the list of
        // open windows.
        Assert.EndsWith("windows: _pause", Click("_game/_pause"));
        Assert.EndsWith("windows: _game", Click("_pause/_back"));
        // Escape, sent as a key command from the game window, opens the same pause window as the
        // button.
        Assert.EndsWith("windows: _pause", Run("key Escape"));
    }

    [Fact]
    public void TipsGiveTheRoomsHintOrTheNoConnectionNotice()
    {
        Start();
        Click("_menu/_play");
        // The tips window opens over the game, so both windows are listed.
        Assert.EndsWith("windows: _game, _tips", Click("_game/_tips", "_tips/_getTip"));
        Assert.Contains("text \"Look under the clock.\"", Show("_tips/_tipText"));
        Assert.EndsWith("windows: _game", Click("_tips/_closeButton"));

        // After `offline`, asking for a tip shows the no-connection panel instead of the tip text,
        // and that panel's button hides it again.
        Run("offline");
        Click("_game/_tips");
        Assert.Contains("hidden", Show("_tips/_tipTextObject"));
        Click("_tips/_getTip");
        Assert.Contains("shown", Show("_tips/_noInet"));
        Click("_tips/_noInetButton");
        Assert.Contains("hidden", Show("_tips/_noInet"));
    }

    [Fact]
    public void SolvedRoomEndsTheLevelAndContinueLoadsTheNext()
    {
        Start();
        Click("_menu/_play", "_game/room1/code", "_codeLock/_digits/1", "_codeLock/_digits/2", "_codeLock/_digits/3", "_codeLock/_digits/4");
        Assert.EndsWith("windows: _levelEnd", Click("_codeLock/_background"));
        // maxOpenedLevel counts from zero: finishing the first level stores 1, the index of the
        // second.
        Assert.Equal(1, PlayerPrefs.GetInt("maxOpenedLevel"));
        Assert.EndsWith("windows: _game", Click("_levelEnd/_continue"));
        Assert.Contains("shown", Show("_game/room2"));
        Assert.Contains("hidden", Show("_game/room1"));
    }
}
