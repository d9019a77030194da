/*
 * Drives the settings panel: the sliders mirror SoundManager's volume levels and send changes back
 * to it, and two tick objects show whether GameConstants.isJoystick selects joystick or button
 * controls. Awake restores the ticks from the stored choice and Start loads the slider positions,
 * so both rely on SoundManager.instance being set already.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public Slider musicSlider, soundSlider;
    public GameObject buttonsTick, joyStickTick;

    private void Awake()
    {
        SwitchControls(GameConstants.isJoystick);   
    }

    private void Start()
    {
        musicSlider.value = SoundManager.instance.musicValue;
        soundSlider.value = SoundManager.instance.soundValue;
    }

    public void MusicSliderValueChanged()
    {
        SoundManager.instance.musicValueChanged(musicSlider.value);
    }

    public void SoundSliderValueChanged()
    {
        SoundManager.instance.soundValueChanged(soundSlider.value);
    }

    public void RateUsClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        PlayerPrefs.SetInt("RateUs", 1);
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public void BackButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Afterwards exactly one tick is active. The click sound plays here as well, which includes
    /// the call made from Awake.
    /// </summary>
    public void SwitchControls(bool js)
    {
        SoundManager.instance.PlayButtonClickSound();
        if (js)
        {
            joyStickTick.SetActive(true);
            buttonsTick.SetActive(false);
        }
        else
        {
            joyStickTick.SetActive(false);
            buttonsTick.SetActive(true);
        }
        GameConstants.isJoystick = js;
    }
}
