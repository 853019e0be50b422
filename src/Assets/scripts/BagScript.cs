/*
 * Drives the bag menu and its three tabs (inventory, requests, journal) and fills the bag and shop
 * inventory text slots from the InventoryManager on the object named GameManager. OpenCloseBag
 * toggles the whole bag, and opening always lands on the inventory tab through SwitchToInventory.
 * Each Switch method shows one tab, hides the other two and plays the tab sound. The bag lists
 * hide undiscovered entries behind question marks, while the shop lists name every entry. The
 * manager references are looked up in Start, so the menu methods need Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class BagScript : MonoBehaviour
{
    [SerializeField] public GameObject bagUI;
    [SerializeField] public GameObject bagInventoryUI;
    [SerializeField] public GameObject bagRequestsUI;
    /// <summary>
    /// Slot i shows candy i of the inventory's candies list; slots beyond the list's length are
    /// blanked.
    /// </summary>
    [SerializeField] Text[] bagCandiesTexts;
    [SerializeField] Text[] bagIngredientsTexts;
    [SerializeField] public GameObject shopInventoryUI;
    [SerializeField] Text[] shopCandiesTexts;
    [SerializeField] Text[] shopIngredientsTexts;
    [SerializeField] SFXManager sfxManagerScript;
    [SerializeField] FreeCam cam;
    [SerializeField] GameObject gameUI;

    GameManager gameManagerScript;
    InventoryManager inventoryManagerScript;
    RequestListScript requestListScript;

    [SerializeField] JournalScript journalScript;

    //Runs at the start of the game right after Awake()
    void Start()
    {
        inventoryManagerScript = GameObject.Find("GameManager").GetComponent<InventoryManager>();
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
        requestListScript = GameObject.Find("GameManager").GetComponent<RequestListScript>();
    }

    //Runs every frame
    void Update()
    {

    }

    //---------- BAG UI FUNCTIONS ----------

    //Opens close bag ui
    //If the bag ui is open, we'll close it
    //otherwise, we'll open the bag ui and close all the others
    public bool OpenCloseBag()
    {

        // Returns true when the bag was opened and false when it was closed. Opening also plays
        // the tab sound through SwitchToInventory and leaves the camera and cursor as they are;
        // closing re-enables the camera and locks and hides the cursor.
        if (!bagUI.activeSelf)
        {
            bagUI.SetActive(true);
            SwitchToInventory();
            sfxManagerScript.PlaySoundEffect("openBag");

            return true;
        }
        else
        {
            cam.enabled = true;
            bagUI.SetActive(false);
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            sfxManagerScript.PlaySoundEffect("closeBag");

            return false;
        }
    }

    //Closes the bag when the close button in the bag is pressed
    //So this is the same as closing in OpenCloseBag() but it also enables the gameUI and the character controller
    public void CloseBagButton()
    {
        gameUI.SetActive(true);
        cam.enabled = true;
        bagUI.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        sfxManagerScript.PlaySoundEffect("closeBag");
        gameManagerScript.characterController.enabled = true;
    }

    //Switches to the inventory bag ui and closes the requests ui
    public void SwitchToInventory()
    {
        OpenBagInventory();
        CloseBagRequests();
        journalScript.CloseJournal();
        sfxManagerScript.PlaySoundEffect("switchTab");
    }

    //Switches to the requests bag ui and closes the inventory ui
    public void SwitchToRequests()
    {
        OpenBagRequests();
        CloseBagInventory();
        journalScript.CloseJournal();
        sfxManagerScript.PlaySoundEffect("switchTab");
    }

    /// <summary>
    /// Hides the inventory and requests panels before asking the journal to open, then plays the
    /// same tab sound as the other two switches.
    /// </summary>
    public void SwitchToJournal()
    {
        CloseBagInventory();
        CloseBagRequests();
        journalScript.OpenJournal();
        sfxManagerScript.PlaySoundEffect("switchTab");
    }

    //---------- SHOP UI FUNCTIONS ----------

    public void OpenBagInventory()
    {
        // Walks the text slots, not the inventory, so slots that outnumber entries are blanked and
        // entries beyond the last slot are not shown. Example: with 3 ingredients, 5 slots and
        // ingredient 1 undiscovered, slots 0 and 2 read name and count, slot 1 reads ???, and
        // slots 3 and 4 are empty.
        for (int i = 0; i < bagIngredientsTexts.Length; i++)
        {
            if (i < inventoryManagerScript.GetIngredientsList().Length() && inventoryManagerScript.GetIngredientsList().Get(i).isDiscovered)
            {
                bagIngredientsTexts[i].text = inventoryManagerScript.GetIngredientsList().Get(i).ingredName + ": " + inventoryManagerScript.GetIngredientsList().Get(i).getNumInBag();
            }
            else if (i < inventoryManagerScript.GetIngredientsList().Length())
            {
                bagIngredientsTexts[i].text = "???";
            }            
            else
            {
                bagIngredientsTexts[i].text = "";
            }
        }

        // Same rule for candies, except undiscovered candies read ???? with four marks.
        for (int i = 0; i < bagCandiesTexts.Length; i++)
        {
            if (i < inventoryManagerScript.GetCandiesList().Length() && inventoryManagerScript.GetCandiesList().Get(i).isDiscovered)
            {
                bagCandiesTexts[i].text = inventoryManagerScript.GetCandiesList().Get(i).candyName + ": " + inventoryManagerScript.GetCandiesList().Get(i).getNumInBag();
            }
            else if (i < inventoryManagerScript.GetCandiesList().Length())
            {
                bagCandiesTexts[i].text = "????";
            }
            else
            {
                bagCandiesTexts[i].text = "";
            }
        }

        // The texts are refreshed before the panel is made active, so it appears with current
        // counts.
        bagInventoryUI.SetActive(true);
    }

    public void CloseBagInventory()
    {
        bagInventoryUI.SetActive(false);
    }

    public void OpenBagRequests()
    {
        bagRequestsUI.SetActive(true);
        requestListScript.OpenBagTakenList();
    }

    public void CloseBagRequests()
    {
        bagRequestsUI.SetActive(false);
    }

    public void OpenShopInventory()
    {
        UpdateInventory();
        shopInventoryUI.SetActive(true);
    }

    public void UpdateInventory()
    {
        // Shop slots show every entry's name and count whether or not it has been discovered; only
        // slots past the end of a list are blanked.
        for (int i = 0; i < shopIngredientsTexts.Length; i++)
        {
            if (i < inventoryManagerScript.GetIngredientsList().Length())
            {
                shopIngredientsTexts[i].text = inventoryManagerScript.GetIngredientsList().Get(i).ingredName + ": " + inventoryManagerScript.GetIngredientsList().Get(i).getNumInBag();
            }
            else
            {
                shopIngredientsTexts[i].text = "";
            }
        }

        for (int i = 0; i < shopCandiesTexts.Length; i++)
        {
            if (i < inventoryManagerScript.GetCandiesList().Length())
            {
                shopCandiesTexts[i].text = inventoryManagerScript.GetCandiesList().Get(i).candyName + ": " + inventoryManagerScript.GetCandiesList().Get(i).getNumInBag();
            }
            else
            {
                shopCandiesTexts[i].text = "";
            }
        }
    }

    public void CloseShopInventory()
    {
        shopInventoryUI.SetActive(false);
    }
}
