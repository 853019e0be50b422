/*
 * Runs the tutorials as sequences of UI panels, one sequence per entry in tutorials.
 * SetTutorialToActive picks a tutorial. DisplayNextTutorialStep then hides the shown panel and
 * shows the next, completing the tutorial once its steps run out. Update advances a step each time
 * the next-step key goes down, except while the world tutorial's last step waits for
 * doneShopInteraction. Once every workshop tutorial (index 1 and up) is complete, the blockers are
 * removed and the component turns itself off.
 */
using UnityEngine;

//The tutorials: 0 the world tutorial, 1 and on the workshop (shop) tutorials, each shown a step at a time
public class TutorialSequenceManager : MonoBehaviour
{
    [System.Serializable]
    public class Tutorial
    {
        public GameObject[] steps; //UI panels, shown one at a time
    }

    [SerializeField] private Tutorial[] tutorials;
    [SerializeField] private GameObject tutorialUI;
    [SerializeField] private GameObject warningMessage;
    [SerializeField] private GameObject[] blockers; //keep the player in the tutorial area
    [SerializeField] private KeyCode nextStepKey = KeyCode.Return;

    public bool inTutorial;
    public bool inShopTutorial;
    public bool waitingForShopInteraction;
    public bool doneShopInteraction;

    private bool[] activated;
    private bool[] completed;
    private int currentTutorial;
    private int currentStep;
    private GameObject shownStep;
    private GameManager gameManager;

    void Awake()
    {
        // The flag arrays are sized in Awake, so they exist before Start or any other script
        // activates a tutorial.
        activated = new bool[tutorials.Length];
        completed = new bool[tutorials.Length];
    }

    void Start()
    {
        gameManager = GetComponent<GameManager>();
        if (gameManager.tutorialEnabled)
        {
            SetTutorialToActive(0);
            DisplayNextTutorialStep();
        }
        else
        {
            // Disabling the component stops Update, so the next-step key does nothing when
            // tutorials are off.
            enabled = false;
        }
    }

    void Update()
    {
        if (waitingForShopInteraction && doneShopInteraction) //the player made it to the shop
        {
            // completed[0] is set here, but the last step stays shown. The next key press advances
            // past the end, which hides that step and completes tutorial 0 through
            // DisplayNextTutorialStep.
            completed[0] = true;
            waitingForShopInteraction = false;
        }
        else if (!waitingForShopInteraction && Input.GetKeyDown(nextStepKey))
        {
            DisplayNextTutorialStep();
        }
    }

    public void SetTutorialToActive(int i)
    {
        activated[i] = true;
        currentTutorial = i;
        // The step starts at -1 so that the following DisplayNextTutorialStep shows step 0.
        currentStep = -1;
        inTutorial = true;
        inShopTutorial = i > 0;
        ShowTutorialUI();
    }

    public void DisplayNextTutorialStep()
    {
        // shownStep is the panel from the previous call, which may belong to an earlier tutorial.
        if (shownStep != null)
        {
            shownStep.SetActive(false);
        }
        warningMessage.SetActive(false);
        currentStep++;

        GameObject[] steps = tutorials[currentTutorial].steps;
        if (currentStep < steps.Length)
        {
            shownStep = steps[currentStep];
            shownStep.SetActive(true);
            if (currentTutorial == 0 && currentStep == steps.Length - 1) //the last step sends the player to the shop
            {
                waitingForShopInteraction = true;
            }
        }
        else
        {
            SetTutorialToComplete();
            CheckIfAllWorkshopTutorialsAreDone();
        }
    }

    public void SetTutorialToComplete()
    {
        completed[currentTutorial] = true;
        if (shownStep != null)
        {
            shownStep.SetActive(false);
        }
        HideTutorialUI();
        inTutorial = false;
    }

    public void CheckIfAllWorkshopTutorialsAreDone()
    {
        // The loop starts at 1, so the world tutorial is not counted. With a single tutorial the
        // loop never runs, so finishing that tutorial removes the blockers straight away.
        for (int i = 1; i < completed.Length; i++)
        {
            if (!completed[i])
            {
                return;
            }
        }
        inShopTutorial = false;
        currentTutorial = 99;
        RemoveBlockers();
        enabled = false;
    }

    public bool CheckIfTutorialIsActivated(int i)
    {
        return activated[i];
    }

    public int GetCurrentTutorialIndex()
    {
        return currentTutorial;
    }

    public void DisplayWarningMessage()
    {
        warningMessage.SetActive(true);
    }

    public void HideTutorialUI()
    {
        tutorialUI.SetActive(false);
    }

    public void ShowTutorialUI()
    {
        tutorialUI.SetActive(true);
        if (shownStep != null) //the step that was showing comes back with it
        {
            shownStep.SetActive(true);
        }
    }

    public void RemoveBlockers()
    {
        foreach (GameObject b in blockers)
        {
            b.SetActive(false);
        }
    }

    public void ResetTutorials()
    {
        // Fresh arrays clear every activated and completed flag before tutorial 0 starts again.
        // shownStep is kept, so the next step display hides whatever panel was last shown.
        activated = new bool[tutorials.Length];
        completed = new bool[tutorials.Length];
        inTutorial = false;
        inShopTutorial = false;
        waitingForShopInteraction = false;
        doneShopInteraction = false;
        foreach (GameObject b in blockers)
        {
            b.SetActive(true);
        }
        SetTutorialToActive(0);
        DisplayNextTutorialStep();
    }
}
