/*
 * Handles the three buttons of a rate prompt: each one plays a click and hides the prompt. RateUs
 * and Never both store 1 under the RateUs key, while NotNow leaves that key alone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class RateUsHandler : MonoBehaviour {
    public void RateUsClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        PlayerPrefs.SetInt("RateUs", 1);
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        gameObject.SetActive(false);
    }

    public void NotNowClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        gameObject.SetActive(false);
    }

    public void NeverClicked()
    {
        PlayerPrefs.SetInt("RateUs", 1);
        SoundManager.instance.PlayButtonClickSound();
        gameObject.SetActive(false);
    }
}
