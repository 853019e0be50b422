/*
 * Applies and edits the in-game audio and auto-hide settings. Start takes GameManager and
 * AutoHideUI from the object named GameManager, loads the stored volumes from GameSettings into
 * the sliders, the music mixer and the sources, and syncs the toggle. The change methods write
 * slider or toggle values back. Music goes both to a source volume and to a mixer's Master
 * parameter. Effects go to four sources at one boosted level.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SoundSettings : MonoBehaviour
{
    [SerializeField] Slider bgmSlider;
    [SerializeField] Slider sfxSlider;
    [SerializeField] Toggle autoHideUIToggle;
    [SerializeField] AudioMixer bgmMixer;
    [SerializeField] AudioSource bgmPlayer;
    [SerializeField] AudioSource sfxPlayer;
    [SerializeField] AudioSource treePlayer;
    [SerializeField] AudioSource growShrinkPlayer;
    [SerializeField] AudioSource pickUpPlayer;
    [SerializeField] AudioClip sfxTestingSound;
    [SerializeField] GameSettings gameSettingsScript;
    [SerializeField] float sfxAmp = 1.2f;
    GameManager gameManagerScript;
    AutoHideUI autoHideUIScript;

    // Start is called before the first frame update
    void Start()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
        autoHideUIScript = GameObject.Find("GameManager").GetComponent<AutoHideUI>();
        bgmSlider.value = gameSettingsScript.bgmVolume;
        sfxSlider.value = gameSettingsScript.sfxVolume;

        // Maps a 0 to 1 volume onto -80 to 0 for the mixer: 0.8 gives 0.8*80-80 = -16, 1 gives 0
        // and 0 gives -80.
        bgmMixer.SetFloat("Master", gameSettingsScript.bgmVolume  * 80 - 80);
        bgmPlayer.volume = gameSettingsScript.bgmVolume;

        // Effects are scaled by sfxAmp, so the default 0.8 with 1.2 becomes 0.96 on all four
        // sources.
        float newSfx = gameSettingsScript.sfxVolume* sfxAmp;
        sfxPlayer.volume = newSfx;
        treePlayer.volume = newSfx;
        growShrinkPlayer.volume = newSfx;
        pickUpPlayer.volume = newSfx;

        RefreshToggle();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangeBGMVolume()
    {
        gameSettingsScript.bgmVolume = bgmSlider.value;
        bgmPlayer.volume = gameSettingsScript.bgmVolume;
        bgmMixer.SetFloat("Master", gameSettingsScript.bgmVolume * 80 - 80);
    }

    public void ChangeSFXVolume()
    {
        gameSettingsScript.sfxVolume = sfxSlider.value;
        float newSfx = gameSettingsScript.sfxVolume * sfxAmp;
        sfxPlayer.volume = newSfx;
        treePlayer.volume = newSfx;
        growShrinkPlayer.volume = newSfx;
        pickUpPlayer.volume = newSfx;
        sfxPlayer.clip = sfxTestingSound;
        sfxPlayer.Play();
    }

    public void ChangeAutoHide()
    {
        // Only switching on touches AutoHideUI here. Switching off just stores the flag on
        // GameManager.
        gameManagerScript.autoHideUI = autoHideUIToggle.isOn;
        if(gameManagerScript.autoHideUI == true)
        {
            autoHideUIScript.enabled = true;
        }
    }

    public void RefreshToggle()
    {
        autoHideUIToggle.isOn = gameManagerScript.autoHideUI;

    }
}
