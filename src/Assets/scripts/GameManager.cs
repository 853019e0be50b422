/*
 * Reads the configured keys each frame and switches between world play and overlays (introduction,
 * quit menu, shop, bag), turning the character controller, the free camera and the cursor off or
 * on together so movement and look input stop while an overlay is up. It also feeds time counters
 * to the metrics component, drives tutorial activation and skipping, dessert size effects, trailer
 * mode and a full progress reset that reloads scene 1. The tutorial, inventory, UI, request and
 * metrics components are fetched in Start from the object named "GameManager", so Update depends
 * on Start having run first. GoToShop, CloseQuitMenu and CloseIntroduction are called from Update
 * as well as being public.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering.PostProcessing;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Key bindings come from the inspector; the public ones can also be read by other components.
    /// </summary>
    [SerializeField] private KeyCode quitKey;
    [SerializeField] public KeyCode interactKey;
    [SerializeField] private KeyCode resetValuesKey;
    [SerializeField] private KeyCode skipTutorialKey;
    [SerializeField] private KeyCode completelyDisableTutorialKey;
    [SerializeField] private KeyCode trailerModeKey;
    [SerializeField] private KeyCode uiDisableKey;
    [SerializeField] public KeyCode openCloseBagKey;
    [SerializeField] public KeyCode dessert0Key;
    [SerializeField] public KeyCode dessert1Key;
    [SerializeField] public KeyCode sizeResetKey;

    [SerializeField] public bool startWithoutSettings = true;

    

    private InventoryManager inventoryManagerScript;
    private RequestManager requestManagerScript;

    private UIManager uiManagerScript;

    [SerializeField] public UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl characterController;

    [SerializeField] private AudioSource bgm;
    [SerializeField] private AudioSource sfx;

    [SerializeField] private TreeStatesList treeStatesList;

    [SerializeField] private GameObject introductionGO;

    [SerializeField] private GameObject allControlsGO;

    [SerializeField] private GameObject player;

    [SerializeField] private BGMMixerControl bgmMixerControl;
    [SerializeField] private SFXManager sfxManagerScript;
    [SerializeField] private ShopManager shopManagerScript;
    [SerializeField] private BagScript bagScript;
    [SerializeField] private CandyEffects candyEffectsScript;
    [SerializeField] private RecepiesScript recipesScript;
    [SerializeField] private PlayerInteractionManager playerInteractionManager;

    [SerializeField] public GameObject gameUI; //this is basically UI manager script

    [SerializeField] public GameObject shopUI;

    [SerializeField] private GameObject craftingUI;

    [SerializeField] private GameObject shopInventoryUI;
    [SerializeField] public GameObject bagUI;

    [SerializeField] private FreeCam cam;

    [SerializeField] private GameObject openShopPrompt;

    [SerializeField] private GameObject[] blockingTrailerUI;

    /// <summary>
    /// Set through MakeShopAvailable; while true and the shop is closed, the open prompt shows and
    /// the interact key opens the shop.
    /// </summary>
    public bool shopAvailable;
    /// <summary>
    /// Flipped on each trailerModeKey press, hiding or restoring every object in blockingTrailerUI
    /// together.
    /// </summary>
    private bool trailerMode;

    private TutorialSequenceManager tutorialSequenceManager;
    public bool tutorialEnabled;

    [SerializeField] private GameObject newItemUI;

    private MetricsManager metric;

    [SerializeField] private GameEvent updateForIngredients;

    [SerializeField] public GameObject quitMenu;

    [SerializeField] private Texture2D cursor;

    /// <summary>
    /// The player's local position when Start runs; EmergencyReturn puts the player back here.
    /// </summary>
    Vector3 startingPosition;

    public bool autoHideUI;

    void Start()
    {
        // Play starts with the cursor locked and hidden while the introduction is shown; movement
        // and camera stay off until CloseIntroduction turns them on.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        tutorialSequenceManager = GameObject.Find("GameManager").GetComponent<TutorialSequenceManager>();
        inventoryManagerScript = GameObject.Find("GameManager").GetComponent<InventoryManager>();
        uiManagerScript = GameObject.Find("GameManager").GetComponent<UIManager>();
        requestManagerScript = GameObject.Find("GameManager").GetComponent<RequestManager>();
        // This call must come after uiManagerScript is fetched on the line above.
        uiManagerScript.UpdateInventory();

        metric = GameObject.Find("GameManager").GetComponent<MetricsManager>();

        introductionGO.SetActive(true);
        bgmMixerControl.OriginalSnapshot();
        // isMoving is cleared before the controller is disabled so the character does not keep its
        // moving animation while input is off; the same pair is repeated wherever controls are
        // frozen.
        characterController.gameObject.GetComponent<Animator>().SetBool("isMoving", false);
        characterController.enabled = false;
        cam.enabled = false;

        // Local, not world, position is stored, and EmergencyReturn restores it the same way.
        startingPosition = player.transform.localPosition;
        autoHideUI = false;
    }


    void Update()
    {
        // Game time accumulates every frame, including while overlays are open; shop and tutorial
        // time are counted separately just below.
        metric.AddToGameTime(Time.deltaTime);

        if (introductionGO.activeSelf && Input.GetKeyDown(interactKey))
        {
            CloseIntroduction();

            bgmMixerControl.OriginalArea1Audio();
        }
        if (shopUI.activeSelf)
        {
            metric.AddToShopTime(Time.deltaTime);
        }

        if (tutorialEnabled && tutorialSequenceManager.enabled)
        {
            metric.AddToTimeInTutorial(Time.deltaTime);
        }

        // The menu opens only while the shop and bag are closed, since the quit key closes those
        // overlays further down. Because this is an if/else-if pair, the press that opens the menu
        // is not also read as closing it in the same frame.
        if (quitMenu.activeSelf == false && Input.GetKeyDown(quitKey) && shopUI.activeSelf == false && bagUI.activeSelf == false)
        {
            cam.enabled = false;
            quitMenu.SetActive(true);
            bgmMixerControl.PauseSoundTransition();
            characterController.gameObject.GetComponent<Animator>().SetBool("isMoving", false);
            characterController.enabled = false;
        }
        else if (quitMenu.activeSelf == true)
        {
            // Either the quit key or the interact key closes the menu.
            if (Input.GetKeyDown(quitKey) || Input.GetKeyDown(interactKey))
            {
                CloseQuitMenu();
                bgmMixerControl.PauseSoundTransition();

                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }

        // One press hides all trailer-blocking UI and the next press restores it.
        if (Input.GetKeyDown(trailerModeKey))
        {
            if (trailerMode == false)
            {
                foreach (GameObject g in blockingTrailerUI)
                {
                    g.SetActive(false);
                }
                trailerMode = true;
            }
            else
            {
                foreach (GameObject g in blockingTrailerUI)
                {
                    g.SetActive(true);
                }
                trailerMode = false;
            }
        }

        // Toggles the main game UI on and off.
        if (Input.GetKeyDown(uiDisableKey))
        {
            if (gameUI.activeSelf)
            {
                gameUI.SetActive(false);
            }
            else
            {
                gameUI.SetActive(true);
            }
        }

        // With tutorialEnabled false, the shop tutorial hooks and the skip key below stop
        // responding; nothing in this class sets it back to true.
        if (Input.GetKeyDown(completelyDisableTutorialKey))
        {
            tutorialEnabled = false;
            tutorialSequenceManager.HideTutorialUI();
            tutorialSequenceManager.RemoveBlockers();
            tutorialSequenceManager.enabled = false;
        }

        // Three shop states: available and closed shows the prompt and opens on interact;
        // available and open hides the prompt and returns to the world on interact or quit;
        // otherwise the prompt is hidden.
        if (shopAvailable && !shopUI.activeSelf)
        {
            openShopPrompt.SetActive(true);
            playerInteractionManager.updatePromp();

            // The press is ignored while the new-item popup or the bag is open.
            if (Input.GetKeyDown(interactKey) && !newItemUI.activeSelf && !bagUI.activeSelf)
            {
                // During a tutorial step that is not waiting for the shop, opening is refused with
                // a warning instead.
                if (tutorialEnabled && tutorialSequenceManager.inTutorial && !tutorialSequenceManager.waitingForShopInteraction)
                    tutorialSequenceManager.DisplayWarningMessage();
                else
                {
                    GoToShop();
                    bgmMixerControl.ShopAudio();
                    sfxManagerScript.PlaySoundEffect("openShop");

                    // The first shop visit in the tutorial marks the shop step done; otherwise
                    // tutorial 1 is activated if it never was.
                    if (tutorialEnabled && tutorialSequenceManager.waitingForShopInteraction && !tutorialSequenceManager.doneShopInteraction)
                    {
                        tutorialSequenceManager.doneShopInteraction = true;
                    }
                    else if (tutorialEnabled && !tutorialSequenceManager.CheckIfTutorialIsActivated(1))
                    {
                        tutorialSequenceManager.enabled = true;
                        tutorialSequenceManager.SetTutorialToActive(1);
                    }
                }
            }
        }
        else if (shopAvailable && shopUI.activeSelf)
        {
            openShopPrompt.SetActive(false);
            // The shop cannot be closed while the new-item popup is showing.
            if ((Input.GetKeyDown(interactKey) || Input.GetKeyDown(quitKey)) && !newItemUI.activeSelf)
            {
                shopManagerScript.GoToWorld();
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }
        else
        {
            openShopPrompt.SetActive(false);
        }

        if (Input.GetKeyDown(dessert0Key) && candyEffectsScript.currentEffect == "")
        {
            candyEffectsScript.MakeSmaller(0);
        }
        else if (Input.GetKeyDown(dessert1Key) && candyEffectsScript.currentEffect == "")
        {
            candyEffectsScript.MakeLarger(1);
        }
        else if (Input.GetKeyDown(sizeResetKey))
        {
            // The reset key works whatever effect is currently active, unlike the two dessert keys
            // above.
            candyEffectsScript.ResetState();
        }

        if (Input.GetKeyDown(openCloseBagKey) && !shopUI.activeSelf && !introductionGO.activeSelf)
        {
            // A true result is treated as the bag now being open: controls and game UI go off and
            // the open is counted; false restores them.
            if (bagScript.OpenCloseBag())
            {
                characterController.gameObject.GetComponent<Animator>().SetBool("isMoving", false);

                characterController.enabled = false;
                cam.enabled = false;
                gameUI.SetActive(false);

                metric.AddToNumberOfTimesBagOpened(1);

            }
            else
            {
                gameUI.SetActive(true);
                characterController.enabled = true;
                cam.enabled = true;
            }


        }
        else if (Input.GetKeyDown(quitKey) && bagUI.activeSelf)
        {
            bagScript.OpenCloseBag();
            gameUI.SetActive(true);

            characterController.enabled = true;
            cam.enabled = true;
        }


        if (tutorialEnabled && Input.GetKeyDown(skipTutorialKey))
        {
            // If a tutorial is running, skipping ends it and marks it complete; otherwise the same
            // key shows it again unless GetCurrentTutorialIndex returns 99.
            if (tutorialSequenceManager.enabled)
            {
                tutorialSequenceManager.enabled = false;
                tutorialSequenceManager.HideTutorialUI();
                tutorialSequenceManager.SetTutorialToComplete();
                tutorialSequenceManager.CheckIfAllWorkshopTutorialsAreDone();
                tutorialSequenceManager.inShopTutorial = false;
                tutorialSequenceManager.inTutorial = false;
            }
            else
            {
                if (tutorialSequenceManager.GetCurrentTutorialIndex() != 99)
                {
                    tutorialSequenceManager.ShowTutorialUI();
                    tutorialSequenceManager.enabled = true;
                }
            }
        }

        if (Input.GetKeyDown(resetValuesKey))
        {
            // Metrics are written before any counts are cleared, so the file holds the values from
            // before the reset.
            metric.WriteMetricsToFile();

            CandySO[] candy = inventoryManagerScript.GetCandiesList().GetCandyList();
            IngredientSO[] ingred = inventoryManagerScript.GetIngredientsList().GetIngredientList();

            for (int i = 0; i < candy.Length; i++)
            {
                if (i < 2) //2 is number of starting candies
                {
                    candy[i].replaceNumInBag(0);
                }
                else
                {
                    candy[i].replaceNumInBag(0);
                }
                // Every candy and, in the next loop, every ingredient ends with a count of 0 and
                // is marked undiscovered.
                candy[i].isDiscovered = false;
            }


            for (int i = 0; i < ingred.Length; i++)
            {
                if (i < 3)
                {
                    ingred[i].replaceNumInBag(0);
                }
                else
                {
                    ingred[i].replaceNumInBag(0);
                }

                ingred[i].isDiscovered = false;
            }


            // Requests, tree states and tutorials are reset next, then scene 1 is loaded.
            requestManagerScript.RemovefromTakenAndFinished();
            requestManagerScript.PutInitialRequest();

            for (int i = 0; i < treeStatesList.GetTreeStateList().Length; i++)
            {
                treeStatesList.Get(i).makeHealed(false);
            }

            if (tutorialEnabled)
            {
                tutorialSequenceManager.enabled = true;
                tutorialSequenceManager.ResetTutorials();
            }

            SceneManager.LoadScene(1);
            // LoadScene does not end this method, so this assignment still runs on the current
            // object.
            autoHideUI = false;
        }
    }

    //pops up the shop interactive UI
    public void GoToShop()
    {
        // Freezes movement and camera, shows the shop, refreshes its contents and hides the game
        // UI; on the first visit with the tutorial on, it also starts tutorial 1 and shows its
        // next step.
        characterController.gameObject.GetComponent<Animator>().SetBool("isMoving", false);
        characterController.enabled = false;
        shopUI.SetActive(true);
        cam.enabled = false;
        shopManagerScript.UpdateAll();
        gameUI.SetActive(false);

        if (tutorialEnabled && !tutorialSequenceManager.CheckIfTutorialIsActivated(1))
        {
            tutorialSequenceManager.SetTutorialToActive(1);
            tutorialSequenceManager.enabled = true;
            tutorialSequenceManager.DisplayNextTutorialStep();
        }
    }

    public void MakeShopAvailable(bool availability)
    {
        shopAvailable = availability;
    }

    /// <summary>
    /// The click sound is requested before scene 0 loads.
    /// </summary>
    public void QuitToMenu()
    {
        sfxManagerScript.PlaySoundEffect("uiClick");
        SceneManager.LoadScene(0);
    }

    public void CloseQuitMenu()
    {
        quitMenu.SetActive(false);
        bgmMixerControl.PauseSoundTransition();
        // Control is restored only when the shop is closed, because the shop keeps the controller
        // and camera off while it is open.
        if (!shopUI.activeSelf)
        {
            cam.enabled = true;

            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            characterController.enabled = true;
        }
    }

    /// <summary>
    /// Undoes the frozen state set in Start: hides the introduction and turns camera, cursor lock
    /// and movement back on.
    /// </summary>
    public void CloseIntroduction()
    {
        introductionGO.SetActive(false);
        cam.enabled = true;

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        characterController.enabled = true;
    }

    public void OpenCloseAllControls(bool open)
    {
        allControlsGO.SetActive(open);
    }

    // If player is stuck in an invincible area call this to return them and the potions
    public void EmergencyReturn()
    {
        // Moves the player back to the start position, then closes the quit menu so control
        // returns.
        player.transform.localPosition = startingPosition;
        CloseQuitMenu();
        bgmMixerControl.PauseSoundTransition();

        // Shrink back to "normal"
        candyEffectsScript.currentEffect = "grow";
        candyEffectsScript.ResetState();
    }
}
