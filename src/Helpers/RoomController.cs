/*
 * Keeps track of the current level and its room. Loading a level shows only that room, resets its
 * locks, restores its things, binds taps, empties the backpack and fires the level start. Tapping
 * a lock stores it and opens its puzzle window by class name. The lock signals are answered from
 * the stored lock or by uid within the current room. Completing a level raises the saved highest
 * opened level and clears the current room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Gui;
using Acme.Utils;
using Backpack;
using Helpers;
using Obneria.Components;
using Obneria.Gameplay;
using Obneria.Items;
using Obneria.Signals;
using UnityEngine;

namespace Obneria.Helpers
{
    /// <summary>
    /// Loads the levels' rooms, opens the lock a player taps, puts tapped things into the backpack,
    /// and answers the lock screens' signals with the current room's locks.
    /// </summary>
    public class RoomController
    {
        private const string MaxOpenedLevel = "maxOpenedLevel";

        private readonly Room[] _rooms;
        private readonly CellContainer _container;
        private readonly WindowManager _window;
        private readonly QuestSignal.LevelStart _levelStart;

        private int _index;
        private LockTrigger _current;

        public RoomController(Room[] rooms, CellContainer container, WindowManager window, QuestSignal.LevelStart levelStart,
            QuestSignal.GetLock getLock, QuestSignal.LockInitialization lockInitialization, QuestSignal.SetPassword setPassword,
            QuestSignal.OpenLock openLock)
        {
            _rooms = rooms;
            _container = container;
            _window = window;
            _levelStart = levelStart;

            // Hands the most recently tapped trigger to the puzzle that asks for it.
            getLock.Listen(puzzle => puzzle.SetLock(_current));
            // The uid must belong to a trigger of the current room; First throws otherwise.
            lockInitialization.Listen(uid => setPassword.Fire(Find(uid).Password));
            openLock.Listen(uid => Find(uid).Unlock());
        }

        public Room CurrentRoom { get; private set; }

        public void LoadCurrentLevel()
        {
            // A missing key reads as 0, the first level. The value is clamped to the last room, so
            // with 2 rooms a stored 5 loads index 1.
            LoadLevel(Math.Min(PlayerPrefs.GetInt(MaxOpenedLevel), _rooms.Length - 1));
        }

        /// <summary>
        /// Shows only this level's room, with its locks closed, its things back in place and an empty
        /// backpack, then starts the level.
        /// </summary>
        public void LoadLevel(int index)
        {
            _index = index;
            CurrentRoom = _rooms[index];
            foreach (var room in _rooms)
            {
                room.gameObject.SetActive(room == CurrentRoom);
            }
            foreach (var trigger in CurrentRoom.Triggers)
            {
                trigger.Reset();
                // ListenClick replaces any earlier callback, so reloading a level does not stack
                // handlers.
                trigger.gameObject.ListenClick(() => OpenLock(trigger));
            }
            // Items includes inactive children, so things picked up earlier are found and shown
            // again.
            foreach (var item in CurrentRoom.Items)
            {
                item.Activate();
                item.gameObject.ListenClick(() => PickUp(item));
            }
            _container.EmptyAll();
            // Level numbers here are one-based, so index 0 is recorded as 1.
            ActionList.Instance._numberlevel = (index + 1).ToString();
            ActionList.Instance._listTrueAction = new List<string> { "Start" };
            // Fired last, so listeners see the room, locks and backpack already reset.
            _levelStart.Fire();
        }

        public void CompleteLevel()
        {
            // Saved as the next index, never lowered: finishing index 0 stores 1, and replaying it
            // later keeps any higher value.
            PlayerPrefs.SetInt(MaxOpenedLevel, Math.Max(PlayerPrefs.GetInt(MaxOpenedLevel), _index + 1));
            // A null room makes GameRoom.Tick stop completing the level again.
            CurrentRoom = null;
        }

        private void OpenLock(LockTrigger trigger)
        {
            // Set before the window opens, so the puzzle receives this trigger when it asks
            // through getLock.
            _current = trigger;
            _window.Open(trigger.Puzzle, false);
        }

        private void PickUp(Item item)
        {
            // With no free slot the thing is not stored, but the item is still hidden.
            _container.PutFirstFree(new ThingType(item.Thing));
            item.Deactivate();
        }

        private LockTrigger Find(string uid)
        {
            return CurrentRoom.Triggers.First(t => t.Uid == uid);
        }
    }
}
