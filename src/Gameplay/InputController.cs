using Acme.Gui;
using Obneria.Ux;
using UnityEngine;

namespace Obneria.Gameplay
{
    /// <summary>
    /// The phone's back key, Escape, opens the pause screen.
    /// </summary>
    public class InputController
    {
        private readonly OpenSignal<Pause> _pause;

        public InputController(WindowManager window)
        {
            _pause = window.Window<Pause>();
        }

        public void Tick()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _pause.Fire();
            }
        }
    }
}
