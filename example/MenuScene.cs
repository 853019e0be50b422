/*
 * Builds the menu scene: looping menu music, a sound-effects object, a title, credits, options
 * with two volume sliders and a hidden controls panel. One MenuSceneScript is created after the
 * panels and sliders so it can be handed them. The buttons and both sliders call back into it, and
 * their listeners are attached only after it exists, since they capture it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneBuilder;

// The menu scene (build index 0)
public static class MenuScene
{
    public static void Build(GameAssets a)
    {
        Add<EventSystem>(Obj("EventSystem"));
        AudioSource bgm = Add<AudioSource>(Obj("MenuMusic"), new { clip = new AudioClip("MenuTheme", 60), loop = true });
        GameObject sfx = Obj("SFX");
        AudioSource sfxPlayer = Add<AudioSource>(sfx);
        // MenuSceneSFX gets five placeholder clips; the AudioSource on the same SFX object is
        // handed to the menu script, not to MenuSceneSFX.
        MenuSceneSFX menuSFX = Add<MenuSceneSFX>(sfx, new { clickSFX = new AudioClip("Click"), quietClickSFX = new AudioClip("QuietClick"), startSFX = new AudioClip("Start"), quitSFX = new AudioClip("Quit"), soundTextSFX = new AudioClip("SoundTest") });

        GameObject canvas = Obj("MenuCanvas");
        Txt("Title", canvas, "Wonderland Confectionery");
        GameObject credits = Obj("Credits", canvas);
        Txt("CreditsText", credits, "Made by the Wonderland Confectionery team.");
        GameObject options = Obj("Options", canvas);
        Slider bgmSlider = Add<Slider>(Obj("BGMSlider", options), new { value = 0.8f });
        Slider sfxSlider = Add<Slider>(Obj("SFXSlider", options), new { value = 0.8f });
        GameObject controls = Obj("Controls", canvas, active: false);
        Txt("ControlsText", controls, "WASD move, E interact, B bag, 1 and 2 desserts, R normal size, Esc menu");

        // gameSettingsScript is the same GameSettings object the game scene's SoundSettings
        // receives.
        MenuSceneScript menu = Add<MenuSceneScript>(Obj("MenuManager"), new { creditsGO = credits, optionsGO = options, controlsGO = controls, bgm, sfx = sfxPlayer, bgmSlider, sfxSlider, gameSettingsScript = a.settings });
        bgmSlider.onValueChanged.AddListener(v => menu.ChangeBGMVolume());
        // The SFX slider has two listeners, the test sound first and then the volume change; both
        // ignore the slider's value.
        sfxSlider.onValueChanged.AddListener(v => menuSFX.SoundTest());
        sfxSlider.onValueChanged.AddListener(v => menu.ChangeSFXVolume());
        Btn("StartButton", canvas, menu.GoToGame);
        Btn("CreditsButton", canvas, () => menu.OpenCloseCredits(true));
        Btn("OptionsButton", canvas, () => menu.OpenCloseOptions(true));
        Btn("ControlsButton", canvas, () => menu.OpenCloseAllControls(true));
        Btn("ExitButton", canvas, menu.ExitGame);
        Btn("CloseCreditsButton", credits, () => menu.OpenCloseCredits(false));
        Btn("CloseOptionsButton", options, () => menu.OpenCloseOptions(false));
        Btn("CloseControlsButton", controls, () => menu.OpenCloseAllControls(false));
    }
}
