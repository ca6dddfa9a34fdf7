/*
 * Main menu. It hides the banner ad and wires play, level select and settings to their windows. On
 * construction it starts the music and puts the player in an ad group.
 */
using Acme.Gui;
using Advertising;
using Common;
using UnityEngine;
using Zenject;

namespace Obneria.Ux
{
    public sealed class Menu : UxManager
    {
        private readonly Transitions _transitions;
        private readonly Ui.Menu _view;
        private readonly AdvertiseManager _advertiseManager;

        [Inject]
        public Menu(Transitions transitions, Ui.Menu view, AdvertiseManager advertiseManager, MusicPlayer player) : base(view)
        {
            _transitions = transitions;
            _view = view;
            _advertiseManager = advertiseManager;
            ChangeGroupUser();
            player.Play();
        }

        private void ChangeGroupUser()
        {
            // A group already stored under the "group" key is reused, and the analytics event goes
            // out only when a group is first assigned.
            if (!PlayerPrefs.HasKey("group"))
            {
                // The integer overload excludes the upper bound, so this yields 1 to 99. Values
                // 1-29 (29 of 99, about 29%) become group 1, and the other 70 become group 2.
                int random = UnityEngine.Random.Range(1, 100);

                if (random < 30)
                {
                    PlayerPrefs.SetInt("group", 1);

                    System.Collections.Generic.Dictionary<string, System.Object> parameters = new System.Collections.Generic.Dictionary<string, System.Object>()
                    {
                        {"User Group", 1}
                    };

                    AnalyticsSingle.Controller.SendEvent("GAME.adv", parameters);
                }
                else
                {
                    PlayerPrefs.SetInt("group", 2);

                    System.Collections.Generic.Dictionary<string, System.Object> parameters = new System.Collections.Generic.Dictionary<string, System.Object>()
                    {
                        {"User Group", 2}
                    };

                    AnalyticsSingle.Controller.SendEvent("GAME.adv", parameters);
                }
            }
            D.Log("Group Adv="+PlayerPrefs.GetInt("group"));
        }

        public override void Listen()
        {
            // Game.Listen shows the banner, so returning here hides it.
            _advertiseManager.Controller.Banner().Hide();
            _view.Listen(_transitions.Game.Fire, _transitions.Levels.Fire, _transitions.Settings.Fire);
        }
        
        /// <summary>
        /// Resolves the three window signals from WindowManager once, by injection.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<Game> Game;
            public readonly OpenSignal<Options> Settings;
            public readonly OpenSignal<Levels> Levels;
            
            [Inject]
            public Transitions(WindowManager window)
            {
                Game = window.Window<Game>();
                Settings = window.Window<Options>();
                Levels = window.Window<Levels>();
            }
        }
    }
}
