/*
 * Plays the menu's sound effects through one AudioSource found on the same object in Start. Each
 * method swaps that source's clip before playing, so a new sound replaces whatever was playing.
 */
using UnityEngine;

public class MenuSceneSFX : MonoBehaviour
{
    [SerializeField] AudioClip clickSFX;
    [SerializeField] AudioClip quietClickSFX;
    [SerializeField] AudioClip startSFX;
    [SerializeField] AudioClip quitSFX;
    [SerializeField] AudioClip soundTextSFX;
    AudioSource sfxPlayer;
    int doNotPlayFirstTimeForOptions;

    // Start is called before the first frame update
    void Start()
    {
        sfxPlayer = gameObject.GetComponent<AudioSource>();
    }

    public void PlayClick()
    {
        sfxPlayer.clip = clickSFX;
        sfxPlayer.Play();
    }

    public void PlayQuietClick()
    {
        // The first two calls are swallowed. MenuSceneScript.Start closes credits and options, and
        // each close calls this, so the menu opens without clicks and only later closes are heard.
        if(doNotPlayFirstTimeForOptions < 2)
        {
            doNotPlayFirstTimeForOptions++;
            return;
        }

        sfxPlayer.clip = quietClickSFX;
        sfxPlayer.Play();
    }

    public void PlayStart()
    {
        sfxPlayer.clip = startSFX;
        sfxPlayer.Play();
    }

    public void PlayQuit()
    {
        sfxPlayer.clip = quitSFX;
        sfxPlayer.Play();
    }

    public void SoundTest()
    {
        sfxPlayer.clip = soundTextSFX;
        sfxPlayer.Play();
    }
}
