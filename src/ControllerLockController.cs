/*
 * Connects the rotating-controller lock view to a LockTrigger. Rotation input goes back to the
 * view, and a match marks the view solved and unlocks the trigger. Listen requests the trigger
 * through GetLock and resets the puzzle on every LevelStart until Unlisten.
 */
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Items;
using Obneria.Signals;
using Obneria.Ui;
using UnityEngine;
using Zenject;

public class ControllerLockController : UxManager,IPuzzle
{
    private readonly ControllerLock _view;
    
    private LockTrigger _lock;

    private readonly NavigationSignal.OnBack _onBack;
    private readonly QuestSignal.LevelStart _levelStart;
    private readonly QuestSignal.GetLock _getLock;
    
    [Inject]
    public ControllerLockController(ControllerLock view, NavigationSignal.OnBack onBack, QuestSignal.LevelStart levelStart, QuestSignal.GetLock getLock) : base(view)
    {
        _view = view;
        _onBack = onBack;
        _levelStart = levelStart;
        _getLock = getLock;

    }

    public override void Listen()
    {
        // Back navigation is passed straight to the OnBack signal.
        _view.Listen(RotateController, OnMatch, _onBack.Fire);
        _getLock.Fire(this);
        _levelStart.Listen(ResetPuzzle);
    }

    public override void Unlisten()
    {
        _levelStart.Unlisten(ResetPuzzle);
        base.Unlisten();
    }

    public void RotateController(Transform onController)
    {
        _view.RotateController(onController);
    }

    /// <summary>
    /// Needs a trigger from SetLock first, as do ResetPuzzle and the LevelStart handler.
    /// </summary>
    public void OnMatch()
    {
        _view.MarkSolved(true);
        _lock.Unlock();
    }

    public void ResetPuzzle()
    {
        _lock.Reset();
        _view.MarkSolved(false);
    }
    
    /// <summary>
    /// Only a first trigger or one with a different Uid is adopted and resets the puzzle; the same
    /// Uid leaves the lock and the view untouched.
    /// </summary>
    public void SetLock(LockTrigger trigger)
    {
        if (_lock == null)
        {
            D.Log("Reset");
            _lock = trigger;
            ResetPuzzle();
        }
        else if (_lock.Uid != trigger.Uid)
        {
            _lock = trigger;
            ResetPuzzle();
        }
    }
}
