/*
 * Plays the main menu scene loaded by Game.New(0). It opens and closes each panel, starts the
 * game, exits, and moves the two volume sliders. It checks the clips played on the menu's sound
 * source and that the chosen volumes carry into the game scene.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// The menu's click, quiet click, quit and test sounds all play on the SFX object's
    /// AudioSource.
    /// </summary>
    private static AudioSource MenuSound
    {
        get { return Obj("SFX").GetComponent<AudioSource>(); }
    }

    [Fact]
    public void MainMenuOpensAndClosesItsPanelsStartsTheGameAndExits()
    {
        Game.New(0);
        Assert.False(Shown("Credits") || Shown("Options") || Shown("Controls"));
        Assert.Null(MenuSound.clip); // the two quiet clicks at start are skipped

        foreach (string panel in new[] { "Credits", "Options", "Controls" })
        {
            Click(panel + "Button");
            Assert.True(Shown(panel));
            // Opening a panel plays Click, and closing it plays QuietClick.
            Assert.Equal("Click", MenuSound.clip.name);
            Click("Close" + panel + "Button");
            Assert.False(Shown(panel));
            Assert.Equal("QuietClick", MenuSound.clip.name);
        }

        Click("StartButton");
        Assert.Equal(1, Host.SceneIndex);
        Assert.NotNull(GameObject.Find("GameManager"));

        // A fresh menu is loaded, since the start button moved to the game scene.
        Game.New(0);
        Click("ExitButton");
        Assert.True(Host.Quitting);
        Assert.Equal("Quit", MenuSound.clip.name);
    }

    [Fact]
    public void MenuVolumeSlidersSetTheSettingsAndCarryIntoTheGame()
    {
        Game.New(0);
        Click("OptionsButton");
        // Slide returns a bool, and both calls must return true.
        Assert.True(Host.Slide("BGMSlider", 0.25f));
        Assert.True(Host.Slide("SFXSlider", 0.5f));
        Assert.Equal(0.25f, A.settings.bgmVolume);
        Assert.Equal(0.25f, Obj("MenuMusic").GetComponent<AudioSource>().volume);
        Assert.Equal(0.5f, A.settings.sfxVolume);
        Assert.Equal(0.5f, MenuSound.volume);
        Assert.Equal("SoundTest", MenuSound.clip.name);
        Assert.True(MenuSound.isPlaying);

        Click("StartButton");
        Assert.Equal(0.25f, Obj("MusicSlider").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.Equal(0.25f, Obj("BGM").GetComponent<AudioSource>().volume);
        A.mixer.GetFloat("Master", out float master);
        // A music volume of 0.25 gives Master 0.25 × 80 − 80 = −60.
        Assert.Equal(0.25f * 80 - 80, master);
        // The sound volume of 0.5 becomes 0.5 × 1.2 = 0.6 on the game's effects players.
        Assert.Equal(0.5f * 1.2f, Obj("SFXHolder").GetComponent<AudioSource>().volume, 4);
        Assert.Equal(0.5f * 1.2f, Obj("PickUpPlayer").GetComponent<AudioSource>().volume, 4);
    }
}
