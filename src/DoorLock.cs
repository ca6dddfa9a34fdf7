/*
 * Runs a pin lock. A click on a pin moves that pin one step. When its tween ends, the positions of
 * all pins are joined into a code string and passed to the check callback. _ready lets only one
 * move run at a time, and _solved blocks moves until MarkSolved(false) is called.
 */
using System;
using Acme.Utils;
using UnityEngine;

public class DoorLock : Acme.Gui.Prefab
{
    public string Queue { get; private set; }

    [SerializeField] 
    private Obneria.Ui.Pin[] _pins;

    [SerializeField] 
    private GameObject _background;

    private Action<string> _onCheck;

    private bool _solved;
    private bool _ready = true;
    
    #region Public
    
    public void Listen(Action<int> onPin, Action onBack, Action<string> onCheck)
    {
        _background.ListenClick(onBack);
        _onCheck = onCheck;
        for (int i = 0; i < _pins.Length; i++)
        {
            _pins[i].gameObject.ListenClick(onPin, i);
        }
    }

    public override void Unlisten()
    {
        _background.UnlistenClick();

        foreach (var pin in _pins)
        {
            pin.gameObject.UnlistenClick();
        }
    }

    /// <summary>
    /// Ignored while a move is running or the lock is solved. Otherwise index must lie within
    /// _pins, or the array access throws.
    /// </summary>
    public void MovePin(int index)
    {
        if(!_ready)return;
        if (_solved) return;
        _ready = false;
        _pins[index].ChangePosition(SetReady);
    }

    /// <summary>
    /// Each int is appended as its decimal digits, so pins at positions 2, 0 and 1 give "201".
    /// </summary>
    public void SetQueue()
    {
        Queue = string.Empty;

        foreach (var pin in _pins)
        {
            Queue += pin.Position;
        }
    }

    public void MarkSolved(bool state)
    {
        _solved = state;
    }

    public void ResetPins()
    {
        foreach (var pin in _pins)
        {
            pin.ResetPosition();
        }
    }

    /// <summary>
    /// Runs as the pin tween's completion callback, so Listen must have set _onCheck first. _ready
    /// is restored only after the check, so a MovePin call made from inside the callback is
    /// ignored.
    /// </summary>
    public void SetReady()
    {
        SetQueue();
        _onCheck(Queue);
        _ready = true;
    }
    
    #endregion
}
