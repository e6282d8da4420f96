/*
 * Keeps five exposed AudioMixer volume parameters in step with PlayerPrefs. Start restores each
 * saved decibel value. The slider setters convert a linear slider value to decibels, apply it to
 * the mixer and save it under the same key.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Audio
{
    public class SoundMixerManager : MonoBehaviour
    {
        [SerializeField] AudioMixer audioMixer; //LINK: Unity

        /// <summary>
        /// Saved values are already in decibels, so they go to the mixer without conversion; a
        /// missing key gives 0 dB, unity gain, so a first run plays at full level.
        /// </summary>
        void Start()
        {

            Debug.Log("SoundMixerManager Start");


            //how to get data from player prefs and load it:
            audioMixer.SetFloat("masterVolume", PlayerPrefs.GetFloat("masterVolume", 0f));
            audioMixer.SetFloat("musicVolume", PlayerPrefs.GetFloat("musicVolume", 0f));
            audioMixer.SetFloat("soundFXVolume", PlayerPrefs.GetFloat("soundFXVolume", 0f));
            audioMixer.SetFloat("ambientVolume", PlayerPrefs.GetFloat("ambientVolume", 0f));
            audioMixer.SetFloat("voiceOverVolume", PlayerPrefs.GetFloat("voiceOverVolume", 0f));

        }

        //these functions are called through slider events
        public void SetMasterVolume(float volume)
        {
            // Converts the linear slider value with 20 times log10, e.g. 1 gives 0 dB, 0.5 about
            // -6 dB and 0.1 gives -20 dB, and stores that same dB figure for Start to reapply.
            audioMixer.SetFloat("masterVolume", Mathf.Log10(volume) * 20);
            PlayerPrefs.SetFloat("masterVolume", Mathf.Log10(volume) * 20);
        }
        public void SetMusicVolume(float volume)
        {
            // Each setter repeats the same conversion; its key string has to match the exposed
            // parameter name in the mixer for SetFloat to reach it.
            audioMixer.SetFloat("musicVolume", Mathf.Log10(volume) * 20);
            PlayerPrefs.SetFloat("musicVolume", Mathf.Log10(volume) * 20);
        }

        public void SetSFXVolume(float volume)
        {
            audioMixer.SetFloat("soundFXVolume", Mathf.Log10(volume) * 20);
            PlayerPrefs.SetFloat("soundFXVolume", Mathf.Log10(volume) * 20);
        }

        public void SetAmbientVolume(float volume)
        {
            audioMixer.SetFloat("ambientVolume", Mathf.Log10(volume) * 20);
            PlayerPrefs.SetFloat("ambientVolume", Mathf.Log10(volume) * 20);
        }

        public void SetVoiceVolume(float volume)
        {
            audioMixer.SetFloat("voiceOverVolume", Mathf.Log10(volume) * 20);
            PlayerPrefs.SetFloat("voiceOverVolume", Mathf.Log10(volume) * 20);
        }

    }

}
