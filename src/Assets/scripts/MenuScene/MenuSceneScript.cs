/*
 * Runs the main menu: it opens and closes the credits, options and controls panels with a click
 * sound, loads scene 1 or quits, and links the two volume sliders to the shared GameSettings asset
 * and to the music and effect AudioSources. Start copies the stored volumes into the sliders and
 * sources, so levels set earlier in the session reappear. The slider callbacks then write changes
 * back to the asset and apply them at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuSceneScript : MonoBehaviour
{
    [SerializeField] GameObject creditsGO;
    [SerializeField] GameObject optionsGO;
    [SerializeField] GameObject controlsGO;
    [SerializeField] AudioSource bgm;
    [SerializeField] AudioSource sfx;
    [SerializeField] Slider bgmSlider;
    [SerializeField] Slider sfxSlider;
    [SerializeField] GameSettings gameSettingsScript;
    MenuSceneSFX menuSceneSFXScript;

    static GameObject instance;


    // Start is called before the first frame update
    void Start()
    {
        // Must come before the two close calls below, because they play their sounds through this
        // component.
        menuSceneSFXScript = GameObject.Find("SFX").GetComponent<MenuSceneSFX>();
        OpenCloseCredits(false);
        OpenCloseOptions(false);

        // When two or more objects carry the Settings tag, the one at index 1 of the search result
        // is destroyed.
        if(GameObject.FindGameObjectsWithTag("Settings").Length > 1) //delete other settings
            Destroy(GameObject.FindGameObjectsWithTag("Settings")[1]);
        if(instance == null)
            instance = gameObject;

        // Sliders and sources both start from the asset values, for example 0.8 and 0.8 on a fresh
        // asset.
        bgmSlider.value = gameSettingsScript.bgmVolume;
        sfxSlider.value = gameSettingsScript.sfxVolume;
        bgm.volume = gameSettingsScript.bgmVolume;
        sfx.volume = gameSettingsScript.sfxVolume;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GoToGame()
    {
        menuSceneSFXScript.PlayStart();
        SceneManager.LoadScene(1);
    }

    public void OpenCloseCredits(bool open)
    {
        if (open)
        {
            menuSceneSFXScript.PlayClick();
        }
        else
        {
            menuSceneSFXScript.PlayQuietClick();
        }
        creditsGO.SetActive(open);
    }

    public void OpenCloseOptions(bool open)
    {
        if (open)
        {
            menuSceneSFXScript.PlayClick();
        }
        else
        {
            menuSceneSFXScript.PlayQuietClick();
        }
        optionsGO.SetActive(open);
    }

    public void OpenCloseAllControls(bool open)
    {
        if (open)
        {
            menuSceneSFXScript.PlayClick();
        }
        else
        {
            menuSceneSFXScript.PlayQuietClick();
        }
        controlsGO.SetActive(open);
    }

    public void ChangeBGMVolume()
    {
        gameSettingsScript.bgmVolume = bgmSlider.value;
        bgm.volume = gameSettingsScript.bgmVolume;
    }

    public void ChangeSFXVolume()
    {
        gameSettingsScript.sfxVolume = sfxSlider.value;
        sfx.volume = gameSettingsScript.sfxVolume;
        // Playing the effect source after each change lets the new level be heard right away.
        sfx.Play();
    }

    public void ExitGame()
    {
        menuSceneSFXScript.PlayQuit();
        Application.Quit();
    }
}
