/*
 * Opens each lock window from its trigger object in a room and feeds it clicks. Each test then
 * checks the lock's display, the sounds and error events printed to the captured output, and the
 * Solved flag on the trigger's LockTrigger. Except for the first code lock, which belongs to
 * room1, every test begins in the second room through EnterSecondRoom. Count(ErrorEvent) gives the
 * number of inputs the lock judged wrong, because each wrong check prints one such line.
 */
using Obneria.Components;
using UnityEngine;
using Xunit;

/// <summary>
/// Each lock window opened from its trigger in a room and solved, with the rules its checks rest on.
/// </summary>
public class LockTests : PlayTest
{
    /// <summary>
    /// Opening of the printed wrong-answer event. Tests either complete it with the level number
    /// and details or count the output lines that contain it.
    /// </summary>
    private const string ErrorEvent = "event GAME.level.error.action {\"Level_number\":{\"";

    /// <summary>
    /// Reads the Solved flag from the LockTrigger on the trigger object at the given path under
    /// Root/_game.
    /// </summary>
    private static bool Solved(string path)
    {
        return GameObject.Find("Root/_game/" + path).GetComponent<LockTrigger>().Solved;
    }

    [Fact]
    public void CodeLockOpensWithItsPasswordAndReportsAWrongOne()
    {
        Start();
        // The fourth digit triggers the check. The wrong entry 1235 prints an error event tagged
        // with level number 1 and shows "Error" on the display.
        Click("_menu/_play", "_game/room1/code", "_codeLock/_digits/1", "_codeLock/_digits/2", "_codeLock/_digits/3", "_codeLock/_digits/5");
        Assert.Contains(ErrorEvent + "1\":{\"Start\":{\"Input_password\":\"Error\"}}}}", Output);
        Assert.Contains("\"Error\"", Show("_codeLock/_display"));
        // After an error, a fresh four-digit entry of the right password 1234 is accepted, and the
        // lock plays its third sound, the one at index 2.
        Click("_codeLock/_digits/1", "_codeLock/_digits/2", "_codeLock/_digits/3", "_codeLock/_digits/4");
        Assert.Contains("\"Unlocked\"", Show("_codeLock/_display"));
        Assert.Contains("plays Root/_codeLock/_sounds/2/_source", Output);
        Assert.True(Solved("room1/code"));
    }

    [Fact]
    public void OtherCodeLockGetsItsPasswordFromTheRoom()
    {
        EnterSecondRoom();
        // This lock's password is 4321, the reverse of the room1 code.
        Click("_game/room2/CodeOther", "_codeLockOther/_digits/4", "_codeLockOther/_digits/3", "_codeLockOther/_digits/2", "_codeLockOther/_digits/1");
        Assert.Contains("\"Unlocked\"", Show("_codeLockOther/_display"));
        Assert.True(Solved("room2/CodeOther"));
    }

    [Fact]
    public void CurbstoneLockShowsEachDigitAndChecksTheLastDigits()
    {
        EnterSecondRoom();
        // Each typed digit is appended to the display, so two digits read "17".
        Click("_game/room2/curbstone", "_curbstoneLock/_digits/1", "_curbstoneLock/_digits/7");
        Assert.Contains("\"17\"", Show("_curbstoneLock/_display"));
        Click("_curbstoneLock/_digits/8", "_curbstoneLock/_digits/9");
        // Pressing 1, 7, 8 and 9 is expected to print exactly one error event and still end with
        // Unlocked.
        Assert.Equal(1, Count(ErrorEvent));
        Assert.Contains("\"Unlocked\"", Show("_curbstoneLock/_display"));
        Assert.True(Solved("room2/curbstone"));
    }

    [Fact]
    public void CompassLockOpensOnTheLastStepsOfThePathAndReturns()
    {
        EnterSecondRoom();
        Click("_game/room2/compass", "_compassLock/_points/4", "_compassLock/_points/2");
        // After points 4 and then 2, the ball is expected to stand at (-100, 0, 0).
        Assert.Contains("at (-100, 0, 0)", Show("_compassLock/_ball"));
        Click("_compassLock/_points/1", "_compassLock/_points/2");
        Assert.Equal(1, Count(ErrorEvent));
        // The path 4, 2, 1, 2, 3 prints one error in all, yet its final step closes the window and
        // plays the win sound.
        Assert.EndsWith("windows: _game", Click("_compassLock/_points/3"));
        Assert.Contains("plays Root/_compassLock/_win/_source", Output);
        Assert.True(Solved("room2/compass"));
    }

    [Fact]
    public void DoorLockOpensWhenThePinsStandRightAndStartsAfreshForAnotherDoor()
    {
        EnterSecondRoom();
        Click("_game/room2/door", "_doorLock/_pins/0", "_doorLock/_pins/1");
        // Both pin clicks print errors, and the second one moves pin 1 to (100, 0, 0).
        Assert.Equal(2, Count(ErrorEvent));
        Assert.Contains("at (100, 0, 0)", Show("_doorLock/_pins/1"));
        Assert.EndsWith("windows: _game", Click("_doorLock/_pins/1"));
        Assert.True(Solved("room2/door"));
        // Opening the same lock window from the hatch and clicking pin 1 once puts it at (100, 0,
        // 0) again, so the pin state from the door is not kept.
        Click("_game/room2/hatch", "_doorLock/_pins/1");
        Assert.Contains("at (100, 0, 0)", Show("_doorLock/_pins/1"));
    }

    [Fact]
    public void DialLockDropsTapsDuringATurnAndOpensWhenTheDialsMatch()
    {
        EnterSecondRoom();
        Click("_game/room2/dials");
        // The first dial gets OnClick twice in a row, once sent directly and once through the
        // click command, and only one error event is expected.
        GameObject.Find("Root/_controllerLock/_firstController").SendMessage("OnClick");
        Click("_controllerLock/_firstController");
        Assert.Equal(1, Count(ErrorEvent));
        Click("_controllerLock/_secondController", "_controllerLock/_threeController");
        Assert.False(Solved("room2/dials"));
        Click("_controllerLock/_fourController");
        // The fourth dial stands at z 45 once the lock is solved.
        Assert.Contains("z 45", Show("_controllerLock/_fourController"));
        Assert.True(Solved("room2/dials"));
    }

    [Fact]
    public void RingLockOpensWhenAllRingsReachZero()
    {
        EnterSecondRoom();
        // One outer, three middle and one inner turn leave the lock unsolved; a second inner turn
        // solves it.
        Click("_game/room2/rings", "_ringLock/_outerRing", "_ringLock/_middleRing", "_ringLock/_middleRing", "_ringLock/_middleRing", "_ringLock/_innerRing");
        Assert.False(Solved("room2/rings"));
        Click("_ringLock/_innerRing");
        Assert.Contains("z 0", Show("_ringLock/_middleRing"));
        Assert.Contains("plays Root/_ringLock/_win/_source", Output);
        Assert.True(Solved("room2/rings"));
    }

    [Fact]
    public void WiresLockOpensWhenEachWireIsInItsHole()
    {
        EnterSecondRoom();
        Click("_game/room2/wires", "_wiresLock/_redWire", "_wiresLock/_blueHole");
        // A wire put into a wrong-coloured hole does not light its indicator.
        Assert.Contains("hidden", Show("_wiresLock/_redWireOn"));
        Click("_wiresLock/_redHole", "_wiresLock/_blueWire", "_wiresLock/_blueHole", "_wiresLock/_greenWire", "_wiresLock/_greenHole", "_wiresLock/_yellowWire");
        Assert.Contains("shown", Show("_wiresLock/_redWireOn"));
        Assert.False(Solved("room2/wires"));
        Click("_wiresLock/_yellowHole");
        // Four connection sounds are expected across the five hole clicks, the wrong blue-hole
        // attempt included.
        Assert.Equal(4, Count("plays Root/_wiresLock/_wiresOn/_source"));
        Assert.Contains("plays Root/_wiresLock/_win/_source", Output);
        Assert.True(Solved("room2/wires"));
    }

    [Fact]
    public void FifteenPuzzleMovesOnlyNextToTheGapAndOpensWhenOrdered()
    {
        EnterSecondRoom();
        Click("_game/room2/fifteen", "_barleyBreakLock/_tiles/5", "_barleyBreakLock/_tiles/0", "_barleyBreakLock/_tiles/1", "_barleyBreakLock/_tiles/2");
        // After tiles 5, 0, 1 and 2 are clicked, tile 4 stands at (0, -100, 0) and tile 5 at (100,
        // -100, 0).
        Assert.Contains("at (0, -100, 0)", Show("_barleyBreakLock/_tiles/4"));
        Assert.Contains("at (100, -100, 0)", Show("_barleyBreakLock/_tiles/5"));
        Click("_barleyBreakLock/_tiles/4", "_barleyBreakLock/_tiles/3", "_barleyBreakLock/_tiles/7");
        Assert.Contains("at (0, -100, 0)", Show("_barleyBreakLock/_tiles/4"));
        // Tile 11 completes the order, which closes the window and marks the trigger solved.
        Assert.EndsWith("windows: _game", Click("_barleyBreakLock/_tiles/11"));
        Assert.True(Solved("room2/fifteen"));
    }
}
