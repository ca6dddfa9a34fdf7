/*
 * Level selection screen. Each level button gets a one-based label, an unlock flag taken from the
 * saved highest opened level, and a click that reports its zero-based index. On 4:3 screens it
 * also shifts and shrinks the back button and resizes the panel clip region, once per instance.
 */
using System;
using Acme.Gui;
using Obneria.Widgets;
using UnityEngine;
using Utils;
using Widgets;
using Aspect = Utils.AspectRatioUtils;

namespace Obneria.Ui
{
    public class Levels : Prefab
    {
        [SerializeField] 
        private Button _back;

        [SerializeField] 
        private LevelButton[] _levels;
        
        [SerializeField]
        private UISprite _buttonBack;
         
        [SerializeField]
        private UIPanel _levelsPanel;

        private bool _move3x4;

        public void Listen(Action<int> onSelect, Action onMenu)
        {
            _back.Listen(onMenu);
            
            var k = -1;
            foreach (var levelButton in _levels)
            {
                k++;
                // k is shared by all iterations, so this per-iteration copy is what each click
                // lambda captures.
                var levelNumber = k;
                var maxOpenedLevel = PlayerPrefs.GetInt("maxOpenedLevel");
                D.Log("SetLevelLabel", levelNumber + 1);
                // PlayerPrefs.GetInt returns 0 for a missing key, so then only index 0 gets true.
                // With a saved value of 2, indices 0 to 2 get true.
                levelButton.Set(levelNumber + 1, levelNumber < maxOpenedLevel+1);
                levelButton.Listen(() =>
                {
                    onSelect(levelNumber);
                });
            }
            
            SetButtonBackTo4x3();
        }

        public override void Unlisten()
        {
            _back.Unlisten();

            foreach (var levelButton in _levels)
            {
                levelButton.Unlisten();
            }
        }
        
        private void SetButtonBackTo4x3()
        {
            if (Aspect.Aspect() != Enums.AspectRatio.Ratio4x3)
            {
                return;
            }

            // The position and clip changes are relative, so this flag keeps them from piling up
            // when Listen runs again.
            if (_move3x4) return;
            
            _buttonBack.transform.localPosition -= new Vector3(30, 30);
            _buttonBack.transform.localScale = new Vector3(0.75f,0.75f,1);
            var panelRegion = _levelsPanel.baseClipRegion;
            _levelsPanel.baseClipRegion = 
                panelRegion - new Vector4(0,-75,0,200);
            
            _move3x4 = true;
        }
    }
}
