/*
 * In-game settings popup. On open it mutes the loop and one-shot sources, lowers BGM to 0.1 and
 * hides the lightbulb. Closing restores the volumes, stops the one-shot source, sets timeScale to
 * 1 and pops itself. The sound and music toggles set their icons from the state before
 * SoundManager flips it.
 */
using UnityEngine;

public class Settings : BaseMenu
{
    public GameObject musicOn;
    public GameObject musicOff;
    public GameObject soundOn;
    public GameObject soundOff;

    void Start() {
        SoundManager.Instance.loop.volume = 0;
        SoundManager.Instance.BGM.volume = 0.1f;
        SoundManager.Instance.oneshot.volume = 0;
        GameManager.Instance.lightbulb.SetActive(false);
    }
    public void ToggleSoundButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Sound on now means it is about to turn off, so the off icon is shown.
        if (SoundManager.Instance.sound)
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }

        else
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }

        SoundManager.Instance.ToggleSound();
    }

    public void ToggleMusicButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        if (SoundManager.Instance.music)
        {
            musicOn.SetActive(false);
            musicOff.SetActive(true);
        }

        else
        {
            musicOn.SetActive(true);
            musicOff.SetActive(false);
        }

        SoundManager.Instance.ToggleMusic();
    }

	public void CloseButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Shopping sets timeScale to 0 when it opens this popup, so closing must restore it.
        Time.timeScale = 1;
        SoundManager.Instance.loop.volume = 0.5f;
        SoundManager.Instance.BGM.volume = 0.4f;
        SoundManager.Instance.oneshot.volume = 0.5f;
        SoundManager.Instance.oneshot.Stop();
        MenuManager.Instance.PopMenu();
    }

    public void RateUsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.RateUsPanel);
    }
}
