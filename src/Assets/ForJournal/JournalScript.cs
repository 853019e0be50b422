/*
 * Drives a three-tab journal: discovered ingredients, discovered desserts and finished requests,
 * each shown as a row of note buttons plus a detail pane. The ingredient and dessert notes are
 * cached lists that only grow, refreshed from il and cl. Requests are read from rl each time.
 * openNote records which tab was drawn last, so UpdateJournal can redraw it and ShowNotes knows
 * which list a button index refers to. Start must run first, because it creates the note lists and
 * the text array that every other method uses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JournalScript : MonoBehaviour
{
    //Gets all gameobjects
    [SerializeField] private GameObject journal;
    [SerializeField] private IngredientsList il;
    [SerializeField] private RequestList rl;
    [SerializeField] private CandiesList cl;
    [SerializeField] private Button[] nButtons;
    /// <summary>
    /// Built in Start from each button's child Text, so index i here matches nButtons[i] and
    /// noteIcons[i].
    /// </summary>
    private Text[] noteButtons;
    [SerializeField] private Image[] noteIcons;
    [SerializeField] private Text noteText, noteTitle;
    [SerializeField] private Image thing;
    [SerializeField] private Text[] flav;
    [SerializeField] private Text textThatSaysFlavor;
    [SerializeField] private Image background;
    [SerializeField] private Sprite journalBG, tab1, tab2, tab3;
    [SerializeField] private Text emptyText;

    /// <summary>
    /// Filled in discovery order and never cleared, so a button's index stays valid as an index
    /// into this list for ShowNotes.
    /// </summary>
    private List<IngredientSO> ingredNotes;
    private List<CandySO> cakeNotes;
    [SerializeField] private Sprite originalImage;
    /// <summary>
    /// 1 means ingredients, 2 desserts and 3 requests. It stays 0 until a tab is opened, and in
    /// that case UpdateJournal does nothing.
    /// </summary>
    int openNote;
    [SerializeField] private SFXManager sfxManagerScript;
    // Start is called before the first frame update
    void Start()
    {
        sfxManagerScript = GameObject.Find("SFXHolder").GetComponent<SFXManager>();
        ingredNotes = new List<IngredientSO>();
        cakeNotes = new List<CandySO>();
        noteButtons = new Text[nButtons.Length];
        for (int i = 0; i < nButtons.Length; i++)
        {
            noteButtons[i] = nButtons[i].GetComponentInChildren<Text>();
        }
    }

    public void OpenJournal()
    {
        background.sprite = journalBG;

        // Both caches are refreshed before the panel is shown. Clear then hides every button so
        // that OpenIngredients starts from a blank page.
        UpdateCake();
        UpdateIngred();
        journal.SetActive(true);
        Clear();
        OpenIngredients();
    }

    public void CloseJournal()
    {
        background.sprite = originalImage;
        journal.SetActive(false);
    }

    public void OpenIngredients()
    {
        textThatSaysFlavor.gameObject.SetActive(false);
        sfxManagerScript.PlaySoundEffect("flipPage");
        background.sprite = tab1;
        UpdateIngred();
        openNote = 1;
        if (ingredNotes.Count <= 0)
        {
            emptyText.gameObject.SetActive(true);
            emptyText.text = "I haven't gathered any ingredients yet. I can record information by picking up ingredients!";
        }
        else
        {
            emptyText.gameObject.SetActive(false);
        }
        // Assumes nButtons, noteButtons and noteIcons are at least as long as the note list. For
        // example, with 3 notes and 8 buttons, buttons 0 to 2 are filled and shown here, and
        // buttons 3 to 7 are hidden by the next loop.
        for (int i = 0; i < ingredNotes.Count; i++)
        {
            nButtons[i].gameObject.SetActive(true);
            noteButtons[i].text = ingredNotes[i].ingredName;
            noteIcons[i].sprite = ingredNotes[i].ingredSprite;
        }
        // If there are more notes than buttons, this loop does not run at all.
        for (int i = ingredNotes.Count; i < noteButtons.Length; i++)
        {
            nButtons[i].gameObject.SetActive(false);
        }
        // Switching tabs wipes the detail pane so it cannot keep showing a note from another tab.
        noteTitle.text = "";
        noteText.text = "";
        foreach (Text f in flav)
        {
            f.text = "";
        }
        thing.gameObject.SetActive(false);
    }
    public void OpenCakes()
    {
        textThatSaysFlavor.gameObject.SetActive(false);
        sfxManagerScript.PlaySoundEffect("flipPage");
        background.sprite = tab2;
        UpdateCake();
        openNote = 2;
        if (cakeNotes.Count <= 0)
        {
            emptyText.gameObject.SetActive(true);
            emptyText.text = "I haven't baked any desserts yet. I can bake some in the shop!";
        }
        else
        {
            emptyText.gameObject.SetActive(false);
        }
        for (int i = 0; i < cakeNotes.Count; i++)
        {
            nButtons[i].gameObject.SetActive(true);
            noteButtons[i].text = cakeNotes[i].candyName;
            noteIcons[i].sprite = cakeNotes[i].dessertSprite;
        }
        for (int i = cakeNotes.Count; i < noteButtons.Length; i++)
        {
            nButtons[i].gameObject.SetActive(false);
        }
        noteTitle.text = "";
        noteText.text = "";
        foreach (Text f in flav)
        {
            f.text = "";
        }
        thing.gameObject.SetActive(false);
    }

    public void OpenRequest()
    {
        textThatSaysFlavor.gameObject.SetActive(false);
        sfxManagerScript.PlaySoundEffect("flipPage");
        background.sprite = tab3;
        openNote = 3;
        // Uses the live finished-request list instead of a cached copy, so the count and entries
        // reflect rl at the moment the tab is opened.
        if (rl.GetFinishedRequestsList().Count <= 0)
        {
            emptyText.gameObject.SetActive(true);
            emptyText.text = "I don't have any notes right now. I can get information by finishing requests!";
        }
        else
        {
            emptyText.gameObject.SetActive(false);
        }
        for (int i = 0; i < rl.GetFinishedRequestsList().Count; i++)
        {
            nButtons[i].gameObject.SetActive(true);
            noteButtons[i].text = rl.GetFinishedRequestsList()[i].reward;
            noteIcons[i].sprite = rl.GetFinishedRequestsList()[i].requestGiver.GetIcon();
        }
        for (int i = rl.GetFinishedRequestsList().Count; i < noteButtons.Length; i++)
        {
            nButtons[i].gameObject.SetActive(false);
        }
        noteTitle.text = "";
        noteText.text = "";
        foreach (Text f in flav)
        {
            f.text = "";
        }
        thing.gameObject.SetActive(false);
    }

    public void UpdateJournal()
    {
        // Redraws only while the journal is visible. The redraw goes through the Open methods, so
        // the page-flip sound plays again and the detail pane is cleared.
        if (journal.activeSelf)
        {
            switch (openNote)
            {
                case 1:
                    OpenIngredients();
                    break;
                case 2:
                    OpenCakes();
                    break;
                case 3:
                    OpenRequest();
                    break;
                default:
                    break;
            }
        }
    }

    public void UpdateIngred()
    {
        for (int i = 0; i < il.Length(); i++)
        {
            // The Contains check stops an item from being added twice when this runs repeatedly.
            // Nothing is ever removed, so a note persists even if isDiscovered later becomes
            // false.
            if (il.Get(i).isDiscovered && !ingredNotes.Contains(il.Get(i)))
            {
                ingredNotes.Add(il.Get(i));
            }
        }
    }
    public void UpdateCake()
    {
        for (int i = 0; i < cl.Length(); i++)
        {
            if (cl.Get(i).isDiscovered && !cakeNotes.Contains(cl.Get(i)))
            {
                cakeNotes.Add(cl.Get(i));
            }
        }
    }

    /// <summary>
    /// x is the index of the clicked note button and is used directly as an index into the list of
    /// the tab selected by openNote.
    /// </summary>
    public void ShowNotes(int x)
    {
        sfxManagerScript.PlaySoundEffect("addIngredient");
        foreach (Text f in flav)
        {
            f.text = "";
        }
        if (openNote == 1)
        {
            textThatSaysFlavor.gameObject.SetActive(true);
            noteTitle.text = ingredNotes[x].ingredName;
            noteText.text = ingredNotes[x].description;
            thing.gameObject.SetActive(true);
            thing.sprite = ingredNotes[x].ingredSprite;
            // Copies the ingredient's flavor values into the flav slots starting at slot 0. This
            // requires flav to have at least as many slots as the ingredient has flavors. Slots
            // beyond that stay blank from the reset above.
            for (int i = 0; i < ingredNotes[x].flav.Length; i++)
            {
                flav[i].text = ingredNotes[x].flav[i].ToString();
            }
        }
        else if (openNote == 2)
        {
            textThatSaysFlavor.gameObject.SetActive(true);
            noteTitle.text = cakeNotes[x].candyName;
            noteText.text = cakeNotes[x].description;
            thing.gameObject.SetActive(true);
            thing.sprite = cakeNotes[x].dessertSprite;
            // A dessert has a single flavorType, so only the first slot is filled.
            flav[0].text = cakeNotes[x].flavorType.ToString();

        }
        else if (openNote == 3)
        {
            // Request notes have no flavors or picture, so the flavor label and the image are
            // hidden.
            textThatSaysFlavor.gameObject.SetActive(false);
            noteTitle.text = rl.GetFinishedRequestsList()[x].reward;
            noteText.text = rl.GetFinishedRequestsList()[x].finishInfo;
            thing.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the buttons and the detail pane but leaves emptyText and openNote unchanged.
    /// </summary>
    public void Clear()
    {
        foreach (var n in nButtons)
        {
            n.gameObject.SetActive(false);
        }
        noteTitle.text = "";
        noteText.text = "";
        foreach (Text f in flav)
        {
            f.text = "";
        }
        thing.gameObject.SetActive(false);
        textThatSaysFlavor.gameObject.SetActive(false);
    }
}
