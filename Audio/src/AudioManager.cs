/*
 * Plays audio clips through one scene-wide manager, cloning a prefab AudioSource for each sound:
 * either attached to a parent transform with linear 3D falloff, or as plain 2D sound. One-shot
 * sounds are destroyed after their clip length. A coroutine with the same delay then drops them
 * from the shared active list. Looping sounds stay in that list until StopAllSounds clears it, and
 * pause, resume and stop act on everything the list holds. Ambient sound bypasses the prefab and
 * uses one dedicated looping source created in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference, kept by the first manager to run Awake; other scripts reach the play
    /// methods through it.
    /// </summary>
    public static AudioManager instance;

    /// <summary>
    /// Prefab template; every non-ambient sound is an Instantiate copy of it, so any of its
    /// settings not overwritten below carry over to each copy.
    /// </summary>
    [SerializeField] private AudioSource audioSourceExternal;
    /// <summary>
    /// Sources that StopAllSounds, PauseAllSounds and PlayAllSounds act on; one-shot entries leave
    /// after their clip length, looping entries stay until StopAllSounds clears the list.
    /// </summary>
    private List<AudioSource> activeAudioSources = new List<AudioSource>();

    /// <summary>
    /// Fallback for calls given a null group or no group parameter; Awake points it at masterGroup.
    /// </summary>
    private AudioMixerGroup defaultGroup;
    [SerializeField] AudioMixer audioMixer;

    [SerializeField] private AudioMixerGroup sfxGroup; //LINK: Unity
    [SerializeField] private AudioMixerGroup musicGroup; //LINK: Unity
    [SerializeField] private AudioMixerGroup ambientGroup; //LINK: Unity
    [SerializeField] private AudioMixerGroup voiceGroup; //LINK: Unity
    [SerializeField] private AudioMixerGroup masterGroup; //LINK: Unity 

    /// <summary>
    /// A second manager destroys its own GameObject so instance keeps pointing at the first one;
    /// the defaultGroup line still runs on the duplicate because Destroy only takes effect at the
    /// end of the frame.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        defaultGroup = masterGroup;
    }

    //ambient sfx player
    private AudioSource ambientPlayer;
    /// <summary>
    /// Creates the ambient source at runtime on the manager's own GameObject; PlaySound2DAmbient
    /// needs this to have run, or ambientPlayer is still null.
    /// </summary>
    void Start()
    {
        ambientPlayer = gameObject.AddComponent<AudioSource>();
    }
    /// <summary>
    /// Reuses the single ambientPlayer, so a new ambient clip replaces the current one instead of
    /// layering over it, and it loops until the next ambient call.
    /// </summary>
    public void PlaySound2DAmbient(AudioClip audioClip, float volume = 1f) //ambient sound is special, only one should be playing at a time, so we handle it as special case
    {
        if (ambientPlayer.isPlaying)
        {
            ambientPlayer.Stop();
        }
        ambientPlayer.clip = audioClip;
        ambientPlayer.loop = true;
        // A spatialBlend of 0 makes the source fully 2D, so the listener's position does not
        // change its loudness.
        ambientPlayer.spatialBlend = 0f;
        ambientPlayer.outputAudioMixerGroup = ambientGroup;
        ambientPlayer.volume = volume;
        ambientPlayer.Play();

        float timeToDestroy = ambientPlayer.clip.length;
        StartCoroutine(RemoveFromActiveList(ambientPlayer, timeToDestroy));
    }

    // 3D GAMEOBJECT / AUDIO SOURCE SPAWN SFX
    public void PlaySoundClip3D(AudioClip audioClip, Transform parent, AudioMixerGroup  group, float volume = 1f, float minDistance = 1f, float maxDistance = 5f)
    {
        // Parenting the copy and zeroing its local position places it at the parent's origin, so
        // the sound moves with the parent.
        AudioSource audioSource = Instantiate(audioSourceExternal, parent);
        audioSource.transform.localPosition = Vector3.zero;

        audioSource.clip = audioClip;

        audioSource.spatialBlend = 1f;
        audioSource.minDistance = minDistance;
        audioSource.maxDistance = maxDistance;
        // Linear rolloff keeps full volume inside minDistance and fades to silence at maxDistance,
        // which is 1 to 5 units with the defaults.
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        if(group != null)
        {
        audioSource.outputAudioMixerGroup = group;
        }
        else //if null, keep audio play on master
        {
        audioSource.outputAudioMixerGroup = defaultGroup;   
        }
        audioSource.volume = volume;
        audioSource.Play();
        activeAudioSources.Add(audioSource);

        // Destroy and the removal coroutine share one delay, e.g. a 2.5 s clip is destroyed and
        // dropped from the list about 2.5 s after Play, so the list does not keep finished
        // sources.
        float timeToDestroy = audioSource.clip.length;
        Destroy(audioSource.gameObject, timeToDestroy);
        StartCoroutine(RemoveFromActiveList(audioSource, timeToDestroy));

    }

    /// <summary>
    /// Looping variant with no timed destroy or removal: the source plays on until StopAllSounds
    /// runs or the parent object is destroyed along with its children.
    /// </summary>
    public void PlaySoundClipLoop3D(AudioClip audioClip, Transform parent, AudioMixerGroup group, float volume = 1f, float minDistance = 1f, float maxDistance = 5f)
    {
        AudioSource audioSource = Instantiate(audioSourceExternal, parent);
        audioSource.transform.localPosition = Vector3.zero;


        audioSource.clip = audioClip;
        audioSource.spatialBlend = 1f;
        audioSource.minDistance = minDistance;
        audioSource.maxDistance = maxDistance;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.loop = true;
        audioSource.volume = volume;
        if(group != null)
        {
        audioSource.outputAudioMixerGroup = group;
        }
        else
        {
        audioSource.outputAudioMixerGroup = defaultGroup;   
        }
        audioSource.Play();
        activeAudioSources.Add(audioSource);
    }

    public void PlayRandomSoundClip3D(AudioClip[] audioClips, Transform parent, AudioMixerGroup group, float minDistance = 1f, float maxDistance = 5f)
    {
        // Choose a random clip from the array
        AudioClip randomClip = audioClips[Random.Range(0, audioClips.Length)];

        AudioSource audioSource = Instantiate(audioSourceExternal, parent);
        audioSource.transform.localPosition = Vector3.zero;

        audioSource.clip = randomClip;

        audioSource.spatialBlend = 1f;
        audioSource.minDistance = minDistance;
        audioSource.maxDistance = maxDistance;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
       if(group != null)
        {
        audioSource.outputAudioMixerGroup = group;
        }
        else
        {
        audioSource.outputAudioMixerGroup = defaultGroup;
        }
        audioSource.Play();
        activeAudioSources.Add(audioSource);

        float timeToDestroy = audioSource.clip.length;
        Destroy(audioSource.gameObject, timeToDestroy);
        StartCoroutine(RemoveFromActiveList(audioSource, timeToDestroy));
    }

    //2d

    public void PlaySound2D(AudioClip audioClip, AudioMixerGroup group, float volume = 1f)
    {
        // Without a parent the copy sits at the scene root; its position does not matter because
        // spatialBlend is 0.
        AudioSource audioSource = Instantiate(audioSourceExternal);
        audioSource.transform.localPosition = Vector3.zero;

        audioSource.clip = audioClip;

        audioSource.spatialBlend = 0f;
        // The group is used exactly as passed, with no fallback to defaultGroup in this method.
        audioSource.outputAudioMixerGroup = group;
        audioSource.volume = volume;
        audioSource.Play();
        activeAudioSources.Add(audioSource);

        float timeToDestroy = audioSource.clip.length;
        Destroy(audioSource.gameObject, timeToDestroy);
        StartCoroutine(RemoveFromActiveList(audioSource, timeToDestroy));
    }

    //overload function without audioMixerGroup / default group
    public void PlaySoundClip3D(AudioClip audioClip, Transform parent, float minDistance = 1f, float maxDistance = 5f)
    {
        // Overload that always routes to defaultGroup and keeps the prefab's volume.
        AudioSource audioSource = Instantiate(audioSourceExternal, parent);
        audioSource.transform.localPosition = Vector3.zero;

        audioSource.clip = audioClip;

        audioSource.spatialBlend = 1f;
        audioSource.minDistance = minDistance;
        audioSource.maxDistance = maxDistance;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.outputAudioMixerGroup = defaultGroup;
        
        audioSource.Play();
        activeAudioSources.Add(audioSource);

        float timeToDestroy = audioSource.clip.length;
        Destroy(audioSource.gameObject, timeToDestroy);
        StartCoroutine(RemoveFromActiveList(audioSource, timeToDestroy));

    }
    public void PlaySoundClip3D(AudioClip audioClip, Transform parent, float volume = 1f, float minDistance = 1f, float maxDistance = 5f)
    {
        AudioSource audioSource = Instantiate(audioSourceExternal, parent);
        audioSource.transform.localPosition = Vector3.zero;

        audioSource.clip = audioClip;

        audioSource.spatialBlend = 1f;
        audioSource.minDistance = minDistance;
        audioSource.maxDistance = maxDistance;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.outputAudioMixerGroup = defaultGroup;
        audioSource.volume = volume;

        audioSource.Play();
        activeAudioSources.Add(audioSource);

        float timeToDestroy = audioSource.clip.length;
        Destroy(audioSource.gameObject, timeToDestroy);
        StartCoroutine(RemoveFromActiveList(audioSource, timeToDestroy));

    }

    public void PlaySoundClipLoop3D(AudioClip audioClip, Transform parent, float minDistance = 1f, float maxDistance = 5f)
    {
        AudioSource audioSource = Instantiate(audioSourceExternal, parent);
        audioSource.transform.localPosition = Vector3.zero;

        audioSource.clip = audioClip;

        audioSource.spatialBlend = 1f;
        audioSource.minDistance = minDistance;
        audioSource.maxDistance = maxDistance;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.outputAudioMixerGroup = defaultGroup;
        audioSource.loop = true;
        audioSource.Play();
        activeAudioSources.Add(audioSource);
    }


    public void PlayRandomSoundClip3D(AudioClip[] audioClips, Transform parent, float minDistance = 1f, float maxDistance = 5f)
    {
        // Choose a random clip from the array
        AudioClip randomClip = audioClips[Random.Range(0, audioClips.Length)];

        AudioSource audioSource = Instantiate(audioSourceExternal, parent);
        audioSource.transform.localPosition = Vector3.zero;

        audioSource.clip = randomClip;
        audioSource.spatialBlend = 1f;
        audioSource.minDistance = minDistance;
        audioSource.maxDistance = maxDistance;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.outputAudioMixerGroup = defaultGroup;
        
        audioSource.Play();
        activeAudioSources.Add(audioSource);

        float timeToDestroy = audioSource.clip.length;
        Destroy(audioSource.gameObject, timeToDestroy);
        StartCoroutine(RemoveFromActiveList(audioSource, timeToDestroy));
    }

    /// <summary>
    /// Entries already destroyed compare equal to null in Unity and are skipped. The list is
    /// cleared only after the loop because removing items during foreach would throw.
    /// </summary>
    public void StopAllSounds()
    {
        foreach (var audioSource in activeAudioSources)
        {
            if (audioSource != null)
            {
                audioSource.Stop();
                Destroy(audioSource.gameObject);
            }
        }
        activeAudioSources.Clear();
    }

    /// <summary>
    /// Entries stay in the list while paused, so PlayAllSounds can start the same sources again.
    /// </summary>
    public void PauseAllSounds()
    {
        foreach (var audioSource in activeAudioSources)
        {
            if (audioSource != null)
            {
                audioSource.Pause();
            }
        }
    }

    public void PlayAllSounds()
    {
        foreach (var audioSource in activeAudioSources)
        {
            if (audioSource != null)
            {
                audioSource.Play();
            }
        }
    }

    /// <summary>
    /// Waits the given delay, then removes the source; if StopAllSounds already cleared the list,
    /// Remove returns false and changes nothing.
    /// </summary>
    private IEnumerator RemoveFromActiveList(AudioSource source, float delay)
    {
        yield return new WaitForSeconds(delay);
        activeAudioSources.Remove(source);
    }
}
