using UnityEngine;

/// <summary>
/// Plays the game's sounds on three sources: loop, BGM and oneshot. The sound switch mutes loop
/// and oneshot, the music switch mutes BGM.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;

    public AudioSource loop;
    public AudioSource BGM;
    public AudioSource oneshot;
    public AudioClip button_Click, poof, trumpet, shimmer, goodjob, bell, receipt, beep;
    public AudioClip mainMenuBGM, gamePlayBGM, clock, footstep, candy, icecream;
    public AudioClip currency1, currency2, posButton, conveyorBelt;
    public bool sound = true;
    public bool music = true;

    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<SoundManager>();
            return instance;
        }
    }

    public void Play_OneShot(AudioClip clip)
    {
        if (sound)
        {
            oneshot.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Music plays even while switched off, muted, so that switching it on brings it back.
    /// </summary>
    public void Play_BGM(AudioClip clip)
    {
        BGM.clip = clip;
        BGM.loop = true;
        BGM.Play();
    }

    public void Play_Loop(AudioClip clip)
    {
        loop.clip = clip;
        loop.loop = true;
        if (sound)
        {
            loop.Play();
        }
    }

    public void ToggleSound()
    {
        sound = !sound;
        loop.mute = !sound;
        oneshot.mute = !sound;
    }

    public void ToggleMusic()
    {
        music = !music;
        BGM.mute = !music;
    }
}
