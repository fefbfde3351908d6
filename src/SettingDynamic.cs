using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The settings screen, added by name to the CommonUI/SettingDynamic prefab (lobby, view 8, through
/// SettingBorderLogicControl) and to CommonUI/SettingDynamic2 (in battle, GameUIController); both
/// call InitSeeting on every show. Its widgets are the SettingBindings on the prefab root: the music,
/// sound and speech switches and volume sliders go to AudioManager, which keeps them in PlayerPrefs
/// (a switched-off channel is kept as volume 0, as AudioManager reads it back); the on/off options
/// of SettingUtil (auto sight, shot back, sense limit, language, barrage) are the toggles
/// SettingBindings.SettingOpen or, when that list is empty, the children named after
/// SettingUtil.SettingOpen, and are saved through SettingUtil.SaveSeeting.
/// </summary>
public class SettingDynamic : MonoBehaviour
{
    const float DEFAULT_MUSIC_VOLUME = 0.5f;
    const float DEFAULT_VOLUME = 1.0f;

    SettingBindings mBinding;
    UIToggle mToggleMusic, mToggleSound, mToggleSpeech;
    UISlider mSliderMusic, mSliderSound, mSliderSpeech;
    readonly Dictionary<SettingUtil.SettingOpen, UIToggle> mOptions = new Dictionary<SettingUtil.SettingOpen, UIToggle>();
    bool mEventInit;
    bool mFilling;

    T Field<T>(string name) where T : class
    {
        return mBinding != null ? mBinding.GetFieldByName(name) as T : null;
    }

    void InitEvent()
    {
        mEventInit = true;
        mBinding = GetComponent<SettingBindings>();
        mToggleMusic = Field<UIToggle>("ToggleMusic");
        mToggleSound = Field<UIToggle>("ToggleSound");
        mToggleSpeech = Field<UIToggle>("ToggleSpeech");
        mSliderMusic = Field<UISlider>("SliderMusic");
        mSliderSound = Field<UISlider>("SliderSound");
        mSliderSpeech = Field<UISlider>("SliderSpeech");

        UIToggle[] open = Field<UIToggle[]>("SettingOpen");
        foreach (SettingUtil.SettingOpen option in System.Enum.GetValues(typeof(SettingUtil.SettingOpen)))
        {
            UIToggle toggle = null;
            int index = (int)option - 1;
            if (open != null && index < open.Length) toggle = open[index];
            if (toggle == null)
            {
                Transform child = transform.Find(option.ToString());
                toggle = child != null ? child.GetComponent<UIToggle>() : null;
            }
            if (toggle == null) continue;
            mOptions[option] = toggle;
            SettingUtil.SettingOpen captured = option;
            EventDelegate.Add(toggle.onChange, () => OnOptionChange(captured));
        }

        if (mToggleMusic != null) EventDelegate.Add(mToggleMusic.onChange, OnAudioChange);
        if (mToggleSound != null) EventDelegate.Add(mToggleSound.onChange, OnAudioChange);
        if (mToggleSpeech != null) EventDelegate.Add(mToggleSpeech.onChange, OnAudioChange);
        if (mSliderMusic != null) EventDelegate.Add(mSliderMusic.onChange, OnAudioChange);
        if (mSliderSound != null) EventDelegate.Add(mSliderSound.onChange, OnAudioChange);
        if (mSliderSpeech != null) EventDelegate.Add(mSliderSpeech.onChange, OnAudioChange);
    }

    /// <summary>Shows the saved settings (called on every show of the screen).</summary>
    public void InitSeeting()
    {
        if (!mEventInit) InitEvent();
        AudioManager audio = AudioManager.instance;
        audio.InitSeeting();
        SettingUtil.InitSetting();

        mFilling = true;
        SetToggle(mToggleMusic, audio.Music);
        SetToggle(mToggleSound, audio.Sound);
        SetToggle(mToggleSpeech, audio.Speech);
        if (mSliderMusic != null) mSliderMusic.value = audio.MusicVolume;
        if (mSliderSound != null) mSliderSound.value = audio.SoundVolume;
        if (mSliderSpeech != null) mSliderSpeech.value = audio.SpeechVolume;
        foreach (KeyValuePair<SettingUtil.SettingOpen, UIToggle> pair in mOptions)
        {
            SetToggle(pair.Value, GetOption(pair.Key));
        }
        mFilling = false;
    }

    static void SetToggle(UIToggle toggle, bool value)
    {
        if (toggle != null) toggle.value = value;
    }

    static bool GetOption(SettingUtil.SettingOpen option)
    {
        switch (option)
        {
            case SettingUtil.SettingOpen.AutoSight: return SettingUtil.AutoSight;
            case SettingUtil.SettingOpen.ShotBack: return SettingUtil.ShotBack;
            case SettingUtil.SettingOpen.SenseLimit: return SettingUtil.SenseLimit;
            case SettingUtil.SettingOpen.LanguageSel: return SettingUtil.LanguageSel;
            default: return SettingUtil.Barrage;
        }
    }

    void OnOptionChange(SettingUtil.SettingOpen option)
    {
        if (mFilling) return;
        bool value = mOptions[option].value;
        if (value == GetOption(option)) return;
        switch (option)
        {
            case SettingUtil.SettingOpen.AutoSight: SettingUtil.AutoSight = value; break;
            case SettingUtil.SettingOpen.ShotBack: SettingUtil.ShotBack = value; break;
            case SettingUtil.SettingOpen.SenseLimit: SettingUtil.SenseLimit = value; break;
            case SettingUtil.SettingOpen.LanguageSel: SettingUtil.LanguageSel = value; break;
            default: SettingUtil.Barrage = value; break;
        }
        SettingUtil.SaveSeeting();
        // A refused change (legion war) shows the kept value again.
        SetToggle(mOptions[option], GetOption(option));
    }

    /// <summary>A switch or slider moved: the channel's volume is saved, 0 while it is off.</summary>
    void OnAudioChange()
    {
        if (mFilling) return;
        AudioManager audio = AudioManager.instance;
        audio.MusicVolume = Volume(mToggleMusic, mSliderMusic, audio.MusicVolume, DEFAULT_MUSIC_VOLUME);
        audio.SoundVolume = Volume(mToggleSound, mSliderSound, audio.SoundVolume, DEFAULT_VOLUME);
        audio.SpeechVolume = Volume(mToggleSpeech, mSliderSpeech, audio.SpeechVolume, DEFAULT_VOLUME);
        if (mToggleMusic != null) audio.Music = mToggleMusic.value;
        if (mToggleSound != null) audio.Sound = mToggleSound.value;
        if (mToggleSpeech != null) audio.Speech = mToggleSpeech.value;
        audio.SaveSeeting();
        mFilling = true;
        if (mSliderMusic != null) mSliderMusic.value = audio.MusicVolume;
        if (mSliderSound != null) mSliderSound.value = audio.SoundVolume;
        if (mSliderSpeech != null) mSliderSpeech.value = audio.SpeechVolume;
        mFilling = false;
    }

    static float Volume(UIToggle toggle, UISlider slider, float current, float fallback)
    {
        if (toggle != null && !toggle.value) return 0f;
        float volume = slider != null ? slider.value : current;
        return volume > 0f ? volume : fallback;
    }
}
