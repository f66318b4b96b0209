/*
 * Applies audio and graphics settings. The slider's volume is saved as MVolume and pushed to the
 * mixer's volume parameter, and a toggle picks quality level 0 or 1.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{

    public AudioMixer audioMixer;
    public Slider volSlider;
    public Toggle musicToggle;

    void Start()
    {
        // Defaults to 1 when no volume has been saved yet.
        volSlider.value = PlayerPrefs.GetFloat("MVolume", 1f);
        audioMixer.SetFloat("volume", PlayerPrefs.GetFloat("MVolume"));
    }

    public void SetVolume(float volume)
    {
        PlayerPrefs.SetFloat("MVolume", volume);
        audioMixer.SetFloat("volume", PlayerPrefs.GetFloat("MVolume"));
    }

    public void SetQuality(bool isLow)
    {
        if (isLow == true)
        {
            QualitySettings.SetQualityLevel(0);
        }
        else
        {
            QualitySettings.SetQualityLevel(1);
        }
    }
}
