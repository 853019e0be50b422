using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Recipe menu. Ingredients taken from the bag are held in ing until a dessert is made or they are
/// returned; the made dessert waits in resultGO until PutResultInBag moves it to the inventory.
/// </summary>
public class RecepiesScript : MonoBehaviour
{
    //GameObjects
    [SerializeField] public GameObject requestUI;
    [SerializeField] Button makeButton;
    [SerializeField] Button[] IngredientButtons;
    [SerializeField] Button ResultButton;
    [SerializeField] GameObject resultGO;
    [SerializeField] IngredientSO[] ingredientSOs;
    [SerializeField] GameObject newItemUI;

    /// <summary>
    /// Each entry stands for one unit taken from the bag, which is why ClearList and
    /// RemoveIngredient add one back per entry.
    /// </summary>
    private List<IngredientSO> ing = new List<IngredientSO>();

    private GameManager gameManagerScript;
    private InventoryManager inventoryManagerScript;
    [SerializeField] private UsingRecepieDisplay recepieDisplay;
    [SerializeField] private RecepieResultDisplay resultDisplay;

    //Private
    private SFXManager sfxManager;
    private NewItemUISetter setter;

    [SerializeField] private GameObject sparkleEffectGO;
    private CandySO currentResult;

    /// <summary>
    /// Set when a dessert is made and reset by PutResultInBag.
    /// </summary>
    public bool dessertToTake=false;
    private GameObject myEventSystem;
    // Start is called before the first frame update
    void Start()
    {
        myEventSystem = GameObject.Find("EventSystem");
        setter = newItemUI.GetComponent<NewItemUISetter>();
        sfxManager = GameObject.Find("SFXHolder").GetComponent<SFXManager>();

        inventoryManagerScript = GameObject.Find("GameManager").GetComponent<InventoryManager>();
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
        makeButton.interactable = false;
    }

    public void OpenList()  
    {
        recepieDisplay.updateText();    //update text
        requestUI.SetActive(true);      //set UI to be active
        if (ing.Count <= 3)
        {
            
            makeButton.interactable = false;    //disable make button
        }
        
    }

    public void UpdateList()            //update recipe display
    {
        recepieDisplay.updateText();
    }

    public void CloseList()             //close ui
    {
        ClearList();
        requestUI.SetActive(false);                 //deactivate UI
    }

    public void ClearList()
    {
        DeselectButtons();
        // An active resultGO means a dessert was made. MakeDessert already emptied ing in that
        // case, so only the dessert needs returning.
        if (!(resultGO.activeSelf))                                 //this means that the dessert is not made yet
        {
            for (int i = 0; i < ing.Count; i++)
            {
                ing[i].addToNumInBag(1);                              //return the items to bag
            }
            ing.Clear();                                            //clear list
            makeButton.interactable = false;                        //disable make button
            recepieDisplay.updateText();                            //update recipe display
        }
        else                                                        //if the dessert is made, return result to array. Add one to bag
        {
            PutResultInBag(false);

        }
    }

    public void MakeDessert()                                   //this function makes the candy and is the result of pressingthe button
    {
        
        // Passing false performs the make; CheckIfCandyCanBeMade passes true for a dry run.
        CandySO x = inventoryManagerScript.MakeCandy(ing, false);              //create candy with inventory manager

        DeselectButtons();
        if (x != null)
        {
            
            currentResult = x;                                      //assign current result so that next time recepie menui is open, we can put the dessert back in bag
            // The ingredients are used up by the make, so ClearList will not hand them back to the
            // bag.
            ing.Clear();                                            //empty recepie array
            makeButton.interactable = false;                        //disable make button. Since we no longer have ingds in recepie menu

        }
        recepieDisplay.updateText();                                //update text. this sets all recepie display buttons to inactive
        dessertToTake = true;
        resultGO.SetActive(true);                                   //show result display
        resultDisplay.showResult(x.candyName,x.dessertSprite);      //show result    
        sparkleEffectGO.GetComponent<Animator>().SetBool("sparkle", true);  //play animation        
    }

    private void DeselectButtons()
    {
        // Clears the EventSystem selection so no button stays selected after the click.
        myEventSystem.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(null);
    }

    public bool AddIngredient(IngredientSO i)       //is called when user operates a button in the inventory scene, right before openign the recipe ui. givenm parameter is the ingredient that was clicked on
    {
        if (!(resultGO.activeSelf))        //if result is not active, user has not MADE FINAL dessert yet
        {
            // A sixth ingredient is refused and false is returned, so the inventory keeps the
            // item.
            if (ing.Count < 5)              //at most 5 ingredients in the recepie list
            {
                sfxManager.PlaySoundEffect("addIngredient");    

                ing.Add(i);                 //add given ing to list
                recepieDisplay.updateText();//update text
                CheckIfCandyCanBeMade();    //see if make button needs to be interactable
                return true;                //return true if sucesfully added so that inventory knows item has been added :o

            }
        }
        else                            //this means that user is tryuing to add mroe ings when the dessert is already made and sitting in the result slot.
        {
            // Adding while a dessert sits in the result slot moves the dessert to the bag and
            // ignores the ingredient.
            PutResultInBag(false);      //send the dessert to bag. No sfx.
            return false;               //we did not add item so return false for inventory script
        }
        return false;                   //return false to inventory script.
    }

    public void RemoveIngredient(int buttonIndex)  //this is called when we click on the recepie button
    {
        // Child 0 is the ingredient icon; an inactive icon means the slot is empty.
        if (IngredientButtons[buttonIndex].transform.GetChild(0).gameObject.activeSelf)    //button is only interactable when there is an object in it.
        {
            for (int i = 0; i < ingredientSOs.Length; i++)                                //loop through array of ingreds
            {
                // The ingredient is found by matching the slot's sprite against ingredientSOs, so
                // each ingredient needs its own sprite. List.Remove takes out only the first
                // matching entry.
                if (IngredientButtons[buttonIndex].transform.GetChild(0).GetComponent<Image>().sprite == ingredientSOs[i].ingredSprite) //find the match between obects in recepie and objects in array
                {
                    ing.Remove(ingredientSOs[i]);
                    ingredientSOs[i].addToNumInBag(1);                          //add ONE of the set of objects back to bag
                    sfxManager.PlaySoundEffect("addIngredient");
                    recepieDisplay.updateText();                                  //update recepie display(and put the ingr back in bag)
                    CheckIfCandyCanBeMade();                                        //see if candy can be made, disable/enable button
                    break;                                                          //one click gives back one ingredient
                }
            }
        }
    }

    /// <summary>
    /// exiting only suppresses the sound; the dessert is added either way. When resultGO is
    /// inactive, only dessertToTake is reset.
    /// </summary>
    public void PutResultInBag(bool exiting)                //this is called when user clicks on result button OR when changing tabs etc.
    {
        dessertToTake = false;
        if (resultGO.activeSelf)
        {
            inventoryManagerScript.AddCandy(currentResult.candyIndex,1);     //add ONE of result obj to bag

            recepieDisplay.updateText();                            //display empty text
            if (!exiting)
            {
                sfxManager.PlaySoundEffect("pickUpIngredient");     //play sound
            }
            
            resultGO.SetActive(false);                              //deactivet the result of dessert UI
            // The discovery notification is shown only for a dessert not yet marked as discovered.
            if (currentResult.isDiscovered == false)
            {
                setter.doNotCloseUI = true;
                setter.SetUIForDessert(currentResult);                  //give the user a notification that they have discovered a dessert
            }
        }
        
        
    }

    private void CheckIfCandyCanBeMade()
    {
        
        // With the current ing list, the make button is enabled only when this dry run yields a
        // candy.
        CandySO x = inventoryManagerScript.MakeCandy(ing, true);     //NOT actually creating it, just checking so we can see if candy can be made with current list of stuff in recepie menu
        if (x != null)
        {
            makeButton.interactable = true;             //if candy non null, make button iscative   
        }
        else
        {
            makeButton.interactable = false;            //else make button isnt interactcve
        }
    }

    public List<IngredientSO> getList()             //returns current list of normal ingredient scriptable objects that are in the menu
    {
        return ing;
    }
}
