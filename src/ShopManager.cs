/*
 * Switches the shop screen between its requests, inventory, recipes and journal tabs, and returns
 * the player to the world. Every exit, except opening the recipes tab, either puts a waiting
 * dessert into the bag or clears the recipe list. GoToWorld also restores the camera, music and
 * movement, and locks and hides the cursor.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    [SerializeField]
    private GameObject Shop, gameUI;
    [SerializeField]
    private FreeCam cam;
    [SerializeField]
    private BGMMixerControl bgmMixerControl;

    [SerializeField]
    private BagScript bag;
    [SerializeField]
    private RequestListScript RL;
    [SerializeField]
    private RecepiesScript res;
    [SerializeField]
    private JournalScript js;
    /// <summary>
    /// Replaced in Start by the RecepiesScript on GameManager, so any inspector value here is
    /// overwritten; res is a separate inspector reference and need not be the same object.
    /// </summary>
    [SerializeField]
    private RecepiesScript recipesScript;

    [SerializeField]
    private GameEvent updateForIngredients;                   //What triggers the game event to update all the depentents
    private GameManager gameManager;

    [SerializeField]
    private UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl characterController;
    [SerializeField]
    private SFXManager sfxManagerScript;

    // Start is called before the first frame update
    void Start()
    {
        // Both lookups need a GameObject named "GameManager" carrying these components.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        recipesScript = GameObject.Find("GameManager").GetComponent<RecepiesScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GoToWorld()
    {
        // A finished dessert still waiting goes into the bag; otherwise the recipe selection is
        // cleared, so nothing half-chosen stays behind after leaving.
        if (recipesScript.dessertToTake)
        {
            recipesScript.PutResultInBag(true);
        }
        else
        {
            recipesScript.ClearList();
        }
        sfxManagerScript.PlaySoundEffect("closeShop");
        gameUI.SetActive(true);                                         //Enable the UI in game
        Shop.SetActive(false);                                          //Set the shop UI to false

        // Gives control back to the world by re-enabling the camera and movement and switching the
        // music mixer. It then locks and hides the cursor.
        cam.enabled = true;
        bgmMixerControl.ShopAudio();
        characterController.enabled = true;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        
    }

    public void OpenRequests()
    {
        //Deactivates the others then activates the right one
        bag.CloseShopInventory();
        res.CloseList();
        js.CloseJournal();
        RL.OpenTakenList();
        sfxManagerScript.PlaySoundEffect("switchTab");
        // Handles a waiting dessert the same way as GoToWorld, since this tab switch leaves the
        // recipes view.
        if (recipesScript.dessertToTake)
        {
            recipesScript.PutResultInBag(true);
        }
        else
        {
            recipesScript.ClearList();
        }
        
    }

    public void OpenInventory()
    {
        RL.CloseList();
        res.CloseList();
        js.CloseJournal();
        bag.OpenShopInventory();
        sfxManagerScript.PlaySoundEffect("switchTab");
        if (recipesScript.dessertToTake)
        {
            recipesScript.PutResultInBag(true);
        }
        else
        {
            recipesScript.ClearList();
        }
        
    }

    public void OpenRecepies()
    {
        RL.CloseList();
        bag.CloseShopInventory();
        js.CloseJournal();
        res.OpenList();
        // Raises the ingredient update event so listeners refresh as the recipes tab opens. Unlike
        // the other tabs, this one does not put away or clear the dessert.
        updateForIngredients.Raise();
        sfxManagerScript.PlaySoundEffect("switchTab");
        
    }

    public void OpenJournal()
    {
        bag.CloseShopInventory();
        res.CloseList();
        RL.CloseList();
        js.OpenJournal();
        sfxManagerScript.PlaySoundEffect("switchTab");
        if (recipesScript.dessertToTake)
        {
            recipesScript.PutResultInBag(true);
        }
        else
        {
            recipesScript.ClearList();
        }
    }

    /// <summary>
    /// Closes all four tabs without touching any waiting dessert.
    /// </summary>
    public void CloseAll()
    {
        bag.CloseShopInventory();
        res.CloseList();
        RL.CloseList();
        js.CloseJournal();
    }

    public void UpdateAll()
    {
        // Raises the event first, then refreshes the recipe, bag and journal views directly.
        updateForIngredients.Raise();
        res.UpdateList();
        bag.UpdateInventory();
        js.UpdateJournal();
    }

}
