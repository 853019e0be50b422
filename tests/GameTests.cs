/*
 * Plays the game scene end to end through the Play helpers. Each test starts a fresh game with
 * Game.New(1) or InGame, then presses keys, clicks named buttons and waits simulated seconds. It
 * checks which objects are active, whether the player's controller and camera are on, the mixer
 * snapshot's name, the clip names on audio sources and the counts kept in the game assets. Play's
 * Dispose fails a test if anything is left on standard error, so the sound test clears the error
 * it provokes. The report test moves the working directory into a temporary folder to catch the
 * file the reset key writes, and a finally block restores it.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void IntroductionShowsAtStartAndTheInteractKeyClosesIt()
    {
        // Right after loading, the introduction is open: the player and camera are off and the
        // mixer sits on the Original snapshot.
        Game.New(1);
        Assert.True(Shown("Introduction"));
        Assert.True(OutOfControl);
        Assert.Equal("Original", Snapshot);

        // The interact key closes the introduction and gives control back, and the mixer switches
        // to the Area1 snapshot.
        Press(KeyCode.E);
        Assert.False(Shown("Introduction"));
        Assert.True(InControl);
        Assert.Equal("Area1", Snapshot);
    }

    [Fact]
    public void QuitMenuOpensClosesAndItsButtonsWork()
    {
        InGame();
        // Escape toggles the quit menu. While it is open, control is off and the Paused snapshot
        // plays.
        Press(KeyCode.Escape);
        Assert.True(Shown("QuitMenu"));
        Assert.True(OutOfControl);
        Assert.Equal("Paused", Snapshot);
        Press(KeyCode.Escape);
        Assert.False(Shown("QuitMenu"));
        Assert.True(InControl);
        Assert.Equal("Area1", Snapshot);
        // Reopening the menu and pressing the interact key checks that E closes it too.
        Press(KeyCode.Escape);
        Press(KeyCode.E);
        Assert.False(Shown("QuitMenu"));

        // not over the bag: the quit key closes the bag instead
        Press(KeyCode.B);
        Press(KeyCode.Escape);
        // A single Escape closed the bag without opening the quit menu on top of it, so both must
        // now be hidden.
        Assert.False(Shown("QuitMenu") || Shown("BagUI"));

        // The controls panel opens from a button in the quit menu and has its own close button.
        Press(KeyCode.Escape);
        Click("ShowControlsButton");
        Assert.True(Shown("AllControls"));
        Click("CloseControlsButton");
        Assert.False(Shown("AllControls"));

        // a stuck, shrunk player goes back to the start at normal size
        Press(KeyCode.Escape);
        // One shrinking dessert lets Alpha1 halve the player's size. The player is then moved to
        // (40, 0, 40), so the emergency button has both a position and a scale to undo.
        A.desserts[0].addToNumInBag(1);
        Press(KeyCode.Alpha1);
        Player.transform.position = new Vector3(40, 0, 40);
        Press(KeyCode.Escape);
        Click("EmergencyReturnButton");
        // After the emergency return the player is back at the origin, at scale 1, with the menu
        // closed and control restored.
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Equal(1, Player.transform.localScale.x);
        Assert.False(Shown("QuitMenu"));
        Assert.True(InControl);

        Press(KeyCode.Escape);
        // Quitting to the menu loads scene 0, the scene MenuTests plays.
        Click("QuitToMenuButton");
        Assert.Equal(0, Host.SceneIndex);
    }

    [Fact]
    public void BagOpensWithInventoryRequestsAndJournalAndCloses()
    {
        InGame();
        // Two of the first ingredient, marked discovered, and one taken request give the
        // inventory, requests and journal pages something to list.
        A.ingredients[0].addToNumInBag(2);
        A.ingredients[0].isDiscovered = true;
        A.requestList.insertToTaken(A.requests[0]);
        Press(KeyCode.B);
        Assert.True(Shown("BagInventory"));
        Assert.False(Shown("GameUI") || InControl);
        // Only discovered items show a name and count. The undiscovered second ingredient shows
        // three question marks, and the first dessert shows four.
        Assert.Equal("Sugar Berry: 2", Text("BagIngredient1"));
        Assert.Equal("???", Text("BagIngredient2"));
        Assert.Equal("????", Text("BagDessert1"));

        // Switching tabs hides the page shown before.
        Click("BagRequestsTab");
        Assert.False(Shown("BagInventory"));
        Assert.Equal("Mad Hatter", Text("BagTaken1From"));
        // A taken slot with no request in it reads Empty.
        Assert.Equal("Empty", Text("BagTaken2From"));
        Click("BagTaken1");
        Assert.Equal("A Crunchy Favour", Text("BagTakenTitle"));
        Click("BagCloseDetailsButton");
        Assert.False(Shown("BagDetails"));

        Click("BagJournalTab");
        Assert.False(Shown("BagRequests"));
        // The journal lists the ingredient that was marked discovered.
        Assert.Equal("Sugar Berry", Text("BagNote1Name"));
        Click("BagCloseButton");
        Assert.False(Shown("BagUI"));
        Assert.True(Shown("GameUI") && InControl);

        // A second B closes the bag again and returns control.
        Press(KeyCode.B);
        Press(KeyCode.B);
        Assert.False(Shown("BagUI"));
        Assert.True(InControl);
    }

    [Fact]
    public void DessertKeysShrinkAndGrowThePlayerAndTheResetKeyUndoesIt()
    {
        InGame();
        // Two of the first dessert and one of the second are added, and only the first is marked
        // discovered.
        A.desserts[0].addToNumInBag(2);
        A.desserts[1].addToNumInBag(1);
        A.desserts[0].isDiscovered = true;
        // Frames run for a tenth of a second before the hotbar count, x2, is read.
        Wait(0.1f);
        Assert.Equal("x2", Text("Dessert1Count"));

        // Alpha1 spends one dessert: the scale goes to 0.5, the size tier to 0, and the shrink
        // sound plays. Slot1 dims to alpha 0.3 while the reset slot lights to 1.
        Press(KeyCode.Alpha1);
        Assert.Equal(0.5f, Player.transform.localScale.x);
        Assert.Equal("x1", Text("Dessert1Count"));
        Assert.Equal(0, Player.GetComponent<CandyEffects>().currentSizeTier);
        Assert.Equal("shrinkSFX", Obj("GrowShrinkPlayer").GetComponent<AudioSource>().clip.name);
        Assert.Equal(0.3f, Obj("Slot1").GetComponent<Image>().color.a);
        Assert.Equal(1f, Obj("ResetSlot").GetComponent<Image>().color.a);
        Press(KeyCode.Alpha2); // not while an effect is on
        Assert.Equal(0.5f, Player.transform.localScale.x);
        // The blocked Alpha2 press did not spend the second dessert.
        Assert.Equal(1, A.desserts[1].getNumInBag());

        // R undoes the effect. The scale returns to 1, the grow sound plays, Slot1 is lit again
        // and the reset slot dims.
        Press(KeyCode.R);
        Assert.Equal(1f, Player.transform.localScale.x);
        Assert.Equal("growSFX", Obj("GrowShrinkPlayer").GetComponent<AudioSource>().clip.name);
        Assert.Equal(1f, Obj("Slot1").GetComponent<Image>().color.a);
        Assert.Equal(0.3f, Obj("Slot2").GetComponent<Image>().color.a); // the growing cake isn't known yet
        Assert.Equal(0.3f, Obj("ResetSlot").GetComponent<Image>().color.a);

        // The second dessert works even though its slot is dimmed as undiscovered. It doubles the
        // scale and sets tier 2.
        Press(KeyCode.Alpha2);
        Assert.Equal(2f, Player.transform.localScale.x);
        Assert.Equal(2, Player.GetComponent<CandyEffects>().currentSizeTier);
        Press(KeyCode.R);
        // The only growing cake was spent, so this press changes nothing and the effect name stays
        // empty.
        Press(KeyCode.Alpha2); // none left
        Assert.Equal(1f, Player.transform.localScale.x);
        Assert.Equal("", Player.GetComponent<CandyEffects>().currentEffect);
    }

    [Fact]
    public void SoundsPlayOnTheirPlayersAndTheSlidersSetTheVolumes()
    {
        InGame();
        SFXManager sfx = Obj("SFXHolder").GetComponent<SFXManager>();
        // Each tuple holds a sound name, the object whose AudioSource must play it, and the clip
        // name expected there.
        foreach ((string sound, string player, string clip) in new[] { ("growTree", "TreePlayer", "treeGrowSFX"), ("pickUpIngredient", "PickUpPlayer", "pickUpIngredientSFX"), ("useDessert2", "GrowShrinkPlayer", "growSFX"), ("finishRequest", "SFXHolder", "finishRequestSFX") })
        {
            sfx.PlaySoundEffect(sound);
            AudioSource source = Obj(player).GetComponent<AudioSource>();
            Assert.Equal(clip, source.clip.name);
            Assert.True(source.isPlaying);
        }
        // An unknown sound name logs an error. The text is checked and then cleared, or Play's
        // Dispose would fail the test.
        sfx.PlaySoundEffect("no such sound");
        Assert.Contains("no corresponsing sound effect", errors.ToString());
        errors.GetStringBuilder().Clear();

        Press(KeyCode.Escape);
        // The music slider is reached through the quit menu. At 0.5 it sets the BGM source to 0.5
        // and the mixer's Master to 0.5 × 80 − 80 = −40.
        Host.Slide("MusicSlider", 0.5f);
        Assert.Equal(0.5f, Obj("BGM").GetComponent<AudioSource>().volume);
        A.mixer.GetFloat("Master", out float master);
        Assert.Equal(-40f, master);
        // The sound slider at 0.5 gives every effects player 0.5 × 1.2 = 0.6, compared to four
        // decimal places. It also plays the SoundTest clip and stores 0.5 in the settings.
        Host.Slide("SoundSlider", 0.5f);
        foreach (string player in new[] { "SFXHolder", "TreePlayer", "GrowShrinkPlayer", "PickUpPlayer" })
        {
            Assert.Equal(0.6f, Obj(player).GetComponent<AudioSource>().volume, 4);
        }
        Assert.Equal("SoundTest", Obj("SFXHolder").GetComponent<AudioSource>().clip.name);
        Assert.Equal(0.5f, A.settings.sfxVolume);
    }

    [Fact]
    public void LeavingTheTutorialAreaAutoHidesTheUiUntilTheOptionTurnsItOff()
    {
        InGame();
        // One second walking back keeps the player in the tutorial area, so the UI stays. A
        // further 2.5 seconds takes the player out, and the auto-hide hides it.
        Wait(1, KeyCode.S);
        Assert.True(Shown("GameUI"));
        Wait(2.5f, KeyCode.S); // out of the tutorial area
        Assert.True(Obj("AutoHideToggle").GetComponent<Toggle>().isOn);
        Assert.False(Shown("GameUI"));
        // Standing still, the UI stays hidden for 2.4 seconds and reappears within the next 0.2.
        // It fades in: Slot1's alpha is still between 0.01 and 0.5, and above 0.95 a second later.
        Wait(2.4f);
        Assert.False(Shown("GameUI"));
        Wait(0.2f);
        Assert.True(Shown("GameUI")); // fading back in
        Assert.InRange(Obj("Slot1").GetComponent<Image>().color.a, 0.01f, 0.5f);
        Wait(1);
        Assert.True(Obj("Slot1").GetComponent<Image>().color.a > 0.95f);
        // Pressing the interact key hides the UI again.
        Press(KeyCode.E);
        Assert.False(Shown("GameUI"));

        Press(KeyCode.Escape);
        // With auto-hide off, the UI stays shown after 2.6 seconds and while walking forward.
        Host.Toggle("AutoHideToggle", false);
        Press(KeyCode.Escape);
        Wait(2.6f);
        Assert.True(Shown("GameUI"));
        Wait(1, KeyCode.W);
        Assert.True(Shown("GameUI"));
    }

    [Fact]
    public void TutorialStepsWarnAtTheShopUntilSentThereThenTheShopTutorial()
    {
        Game.New(1);
        TutorialSequenceManager tutorial = Script<TutorialSequenceManager>();
        Assert.True(Shown("TutorialStep1"));
        // E closes the introduction, then Return moves the tutorial from step 1 to step 2.
        Press(KeyCode.E);
        Press(KeyCode.Return);
        Assert.False(Shown("TutorialStep1"));
        Assert.True(Shown("TutorialStep2"));
        // Two seconds walking forward reaches the shop, the same walk OpenShop uses. Pressing E
        // there during step 2 shows a warning instead of the shop.
        Wait(2, KeyCode.W);
        Press(KeyCode.E);
        Assert.True(Shown("TutorialWarning"));
        Assert.False(Shown("ShopUI"));
        // Dismissing the warning moves the tutorial on to step 3.
        Press(KeyCode.Return);
        Assert.False(Shown("TutorialWarning"));
        Assert.True(Shown("TutorialStep3"));
        Press(KeyCode.Return); // waits for the shop
        Assert.True(Shown("TutorialStep3"));

        // At step 3 the interact key opens the shop and switches to the shop tutorial.
        Press(KeyCode.E);
        Assert.True(Shown("ShopUI"));
        Assert.False(Shown("TutorialStep3"));
        Assert.True(Shown("ShopTutorialStep1") && tutorial.inShopTutorial);
        Press(KeyCode.Return);
        Assert.True(Shown("ShopTutorialStep2"));
        Press(KeyCode.Return);
        // After the last shop step, the tutorial UI and Blocker1 are hidden, the script is
        // disabled, and its index reads 99.
        Assert.False(Shown("TutorialUI") || Shown("Blocker1") || tutorial.enabled);
        Assert.Equal(99, tutorial.GetCurrentTutorialIndex());

        // the skip key turns it off and on, the disable key for good
        Game.New(1);
        tutorial = Script<TutorialSequenceManager>();
        // Tab hides the tutorial and disables it, and a second Tab brings it back at step 1.
        Press(KeyCode.Tab);
        Assert.False(Shown("TutorialUI") || tutorial.enabled);
        Press(KeyCode.Tab);
        Assert.True(Shown("TutorialUI") && tutorial.enabled && Shown("TutorialStep1"));
        // Return advances the step even though the introduction of this fresh game was never
        // closed.
        Press(KeyCode.Return);
        Assert.True(Shown("TutorialStep2") && !Shown("TutorialStep1"));
        // F7 ends the tutorial, and Tab can no longer turn it back on.
        Press(KeyCode.F7);
        Assert.False(Shown("TutorialUI") || Shown("Blocker1") || tutorial.enabled);
        Press(KeyCode.Tab);
        Assert.False(tutorial.enabled);
    }

    [Fact]
    public void TrailerModeAndUiToggleKeysHideAndShowTheUi()
    {
        InGame();
        // F9 hides only the hotbar and crosshair and leaves GameUI active. H toggles the whole
        // GameUI.
        Press(KeyCode.F9);
        Assert.False(Shown("Hotbar") || Shown("Crosshair"));
        Assert.True(Shown("GameUI"));
        Press(KeyCode.F9);
        Assert.True(Shown("Hotbar") && Shown("Crosshair"));
        Press(KeyCode.H);
        Assert.False(Shown("GameUI"));
        Press(KeyCode.H);
        Assert.True(Shown("GameUI"));
    }

    [Fact]
    public void PlayIsCountedAndTheResetKeyWritesTheReportAndStartsOver()
    {
        // The temporary folder becomes the working directory, so the report written there is the
        // only file in it. The finally block restores the directory and deletes the folder.
        string folder = Directory.CreateTempSubdirectory().FullName, before = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        try
        {
            InGame();
            // After the steps below, each counter checked later must read exactly 1.
            Wait(0.8f, KeyCode.D);
            Press(KeyCode.E);
            Press(KeyCode.E);
            Press(KeyCode.B);
            Press(KeyCode.B);
            Press(KeyCode.F7);
            // A dx of 0 puts the player exactly at the shop's position.
            GoTo("Shop", 0);
            Press(KeyCode.E);
            A.ingredients[1].addToNumInBag(3);
            A.desserts[2].addToNumInBag(1);
            // These clicks bake one dessert, then take the first request and deliver it with the
            // Salty Crunch added just before.
            foreach (string button in new[] { "ShopRecipesTab", "AddLemonDrop", "AddLemonDrop", "AddLemonDrop", "AddSugarBerry", "MakeButton", "ShopRequestsTab", "AvailableTab", "TakeButton", "TakenTab", "Taken1", "DeliverButton" })
            {
                Click(button);
            }
            Press(KeyCode.E);
            // Alpha1 uses the dessert just baked, which accounts for the single dessert used.
            Press(KeyCode.Alpha1);
            GoTo("Bunny");
            Press(KeyCode.E);
            // A second request is put straight into the taken list, so the reset has a taken
            // request to clear.
            A.requestList.insertToTaken(A.requests[1]);
            // The old manager is kept to prove that the reset creates a new GameManager.
            GameObject oldManager = GameObject.Find("GameManager");

            // F5 writes the report and starts over. The report's counts and times are checked,
            // then the game state: bag, discovery and request lists are back to their start, and
            // the introduction and step 1 are open again.
            Press(KeyCode.F5);
            string report = File.ReadAllText(Directory.GetFiles(folder)[0]);
            foreach (string count in new[] { "Interactions", "Ingredients Collected", "Desserts Made", "Times Bag Opened", "Number of Desserts Used", "Requests Completed" })
            {
                Assert.Contains(count + ": 1" + System.Environment.NewLine, report);
            }
            foreach (string time in new[] { "GameTime", "Time in Tutorial", "Shop Time" })
            {
                // The regex captures the rest of the line after "name: ", and that value must
                // parse to more than 0.1 seconds.
                Assert.True(double.Parse(Regex.Match(report, time + ": (.*)").Groups[1].Value) > 0.1, time);
            }
            Assert.Equal(0, A.ingredients[0].getNumInBag());
            Assert.False(A.ingredients[0].isDiscovered);
            Assert.Equal(0, A.requestList.GetTakenLength() + A.requestList.GetFinishedRequestsList().Count);
            // Only the first request is listed, so the request unlocked by the delivery is gone.
            Assert.Equal(new[] { A.requests[0] }, A.requestList.GetAllRequestsList());
            Assert.NotSame(oldManager, GameObject.Find("GameManager"));
            Assert.True(Shown("Introduction") && Shown("TutorialStep1"));

            // With the first report deleted, quitting must write a new one containing "Report
            // generated on".
            File.Delete(Directory.GetFiles(folder)[0]);
            Application.Quit();
            Assert.Contains("Report generated on", File.ReadAllText(Directory.GetFiles(folder)[0]));
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
            Directory.Delete(folder, true);
        }
    }
}
