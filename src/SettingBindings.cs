/*
 * Inspector-set references for the settings panel: a slider and a toggle each for music, sound and
 * speech, a settings button, a setup prefab and a set of toggles.
 */
using UnityEngine;


public class SettingBindings : BindingParams
{
    [SerializeField] private UISlider SliderMusic;
    [SerializeField] private UISlider SliderSound;
    [SerializeField] private UISlider SliderSpeech;

    [SerializeField] private UIToggle ToggleMusic;
    [SerializeField] private UIToggle ToggleSound;
    [SerializeField] private UIToggle ToggleSpeech;
    [SerializeField] private UIButton ButtonSetting;

    [SerializeField] private GameObject prefabUISetup;
    [SerializeField] private UIToggle[] SettingOpen;
}
