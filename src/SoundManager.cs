using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Persistent audio singleton. It plays one-shot effects on sourceSounds and looped or single
/// tracks on sourceMusic. It also toggles the mixer's "SoundsVolume" and "MusicVolume" between on
/// and -80 dB, and stores the choice in GameManager.GM. Other scripts reach it through the static
/// instance, for example PlayButtonSound from the shop buttons.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource sourceMusic;
    public AudioSource sourceSounds;

    /// <summary>
    /// Set by the first SoundManager to wake. Any later copy destroys its own GameObject.
    /// </summary>
    public static SoundManager instance;

    public AudioClip ButtonSound, Table, Cut, Crash, Slow, Life, Hurt, Explosion, Soundtrack, GameOverSoundtrack;

    float CurrentSoundsVolume, CurrentMusicVolume;
    public AudioMixer MasterMixer;

    private void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        // Keeps the manager, and any music playing on it, alive across scene loads.
        DontDestroyOnLoad(gameObject);

        IntroSoundtrack();
    }

    // Applies the saved sound and music flags to the mixer once, at the levels SoundVol and MusicVol use.
    private void Start()
    {
        MasterMixer.SetFloat("SoundsVolume", GameManager.GM.Sound ? -15f : -80f);
        MasterMixer.SetFloat("MusicVolume", GameManager.GM.Music ? 0f : -80f);
    }

    private void Update()
    {
        // Caches the current mixer levels every frame so the toggles below compare against the
        // live values.
        MasterMixer.GetFloat("SoundsVolume", out CurrentSoundsVolume);
        MasterMixer.GetFloat("MusicVolume", out CurrentMusicVolume);
    }

    public void SoundVol()
    {
        // At -15 dB or louder, sound is switched off. At exactly -80 dB it goes back to -15. A
        // level strictly between the two matches neither branch, so the flag stays as it is and
        // the same level is written back.
        if(CurrentSoundsVolume >= -15.0f )
        {
            CurrentSoundsVolume = -80f;
            GameManager.GM.Sound = false;
        }
        else if (CurrentSoundsVolume == -80f)
        {
            CurrentSoundsVolume = -15f;
            GameManager.GM.Sound = true;
        }

        MasterMixer.SetFloat("SoundsVolume", CurrentSoundsVolume);
        GameManager.GM.Save();
    }

    public void MusicVol()
    {
        // Music works the same way, with 0 dB as the on level.
        if (CurrentMusicVolume >= 0.0f)
        {
            CurrentMusicVolume = -80f;
            GameManager.GM.Music = false;
        }
        else if (CurrentMusicVolume == -80f)
        {
            CurrentMusicVolume = 0f;
            GameManager.GM.Music = true;
        }

        MasterMixer.SetFloat("MusicVolume", CurrentMusicVolume);
        GameManager.GM.Save();
    }

    public void PlaySlowSound()
    {
        sourceSounds.PlayOneShot(Slow);
    }

    public void PlayHurtSound()
    {
        sourceSounds.PlayOneShot(Hurt);
    }

    public void PlayLifeSound()
    {
        sourceSounds.PlayOneShot(Life);
    }

    public void PlayTableSound()
    {
        sourceSounds.PlayOneShot(Table);
    }

    public void PlayCutSound()
    {
        sourceSounds.PlayOneShot(Cut);
    }

    public void PlayCrashSound()
    {
        sourceSounds.PlayOneShot(Crash);
    }

    public void PlayButtonSound()
    {
        sourceSounds.PlayOneShot(ButtonSound);
    }

    public void PlayExplosionSound()
    {
        sourceSounds.PlayOneShot(Explosion);
    }

    public void IntroSoundtrack()
    {
        StartCoroutine(PlayIntroSound());
    }

    /// <summary>
    /// Plays two table hits and a cut at 2.0 s, 2.25 s and 2.5 s after Awake.
    /// </summary>
    public IEnumerator PlayIntroSound()
    {
        yield return new WaitForSeconds(2f);
        sourceSounds.PlayOneShot(Table);

        yield return new WaitForSeconds(0.25f);
        sourceSounds.PlayOneShot(Table);

        yield return new WaitForSeconds(0.25f);
        sourceSounds.PlayOneShot(Cut);
    }

    public void PlaySoundtrack()
    {
        StartCoroutine(PlayMainSoundtrack());
    }

    public IEnumerator PlayMainSoundtrack()
    {
        yield return new WaitForSeconds(0f);

        sourceMusic.clip = Soundtrack;
        sourceMusic.loop = true;
        sourceMusic.Play();
    }

    public void GameOver()
    {
        StartCoroutine(PlayGameOverSoundtrack());
    }

    /// <summary>
    /// The game-over track replaces whatever sourceMusic was playing and does not loop.
    /// </summary>
    public IEnumerator PlayGameOverSoundtrack()
    {
        yield return new WaitForSeconds(0f);

        sourceMusic.clip = GameOverSoundtrack;
        sourceMusic.loop = false;
        sourceMusic.Play();
    }
}
