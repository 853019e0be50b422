/*
 * Fills the new-item popup with an ingredient's or dessert's sprite, name, description, type and
 * flavor, then marks that item discovered. It tints the background differently when the shop is
 * open and shows the popup. Update closes the popup again on closeMenuKey.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewItemUISetter : MonoBehaviour
{
    [SerializeField] Image itemSpriteImage;
    [SerializeField] Text itemNameText;
    [SerializeField] Text itemDescriptionText;
    [SerializeField] Text itemTypeText;
    [SerializeField] Text itemFlavorsText;
    [SerializeField] GameObject newItemUI;
    GameObject newItemMenu;

    [SerializeField] GameObject shopUI;

    [SerializeField] Image newItemBG;
    [SerializeField] Color newItemUIColorForShopMenu;
    [SerializeField] Color originalUIColor;

    [SerializeField] KeyCode closeMenuKey = KeyCode.E;

    //Variable used to prevent the menu from closing when an item is collected
    public bool doNotCloseUI;

    // Start is called before the first frame update
    void Start()
    {
        newItemMenu = this.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // doNotCloseUI suppresses the key only for the single Update that sees it, since it is
        // cleared right after the check. A caller setting it in the same frame as the key press
        // keeps the menu open only if that caller runs before this Update.
        if (Input.GetKeyDown(closeMenuKey) && !doNotCloseUI)
        {
            newItemMenu.SetActive(false);
        }

        if (doNotCloseUI)
        {
            doNotCloseUI = false;
        }
    }

    public void SetUIForIngredient(IngredientSO ingredientSO)
    {
        itemSpriteImage.sprite = ingredientSO.ingredSprite;
        itemNameText.text = ingredientSO.ingredName;
        itemDescriptionText.text = ingredientSO.description;
        itemTypeText.text = "Type: Ingredient";

        itemFlavorsText.text = "Flavors: ";
        // Joins the flavors with commas: two flavors A and B give "Flavors: A, B", and an empty
        // array leaves just "Flavors: ".
        for (int i = 0; i < ingredientSO.flav.Length; i++)
        {
            if (i != 0) 
            {
                itemFlavorsText.text = itemFlavorsText.text + ", ";
            }

            itemFlavorsText.text = itemFlavorsText.text + ingredientSO.flav[i];
        }

        // Setting isDiscovered is what lets the bag inventory list show this ingredient's name
        // instead of question marks.
        ingredientSO.isDiscovered = true;

        if (shopUI.activeSelf)
        {
            newItemBG.color = newItemUIColorForShopMenu;
        }
        else
        {
            newItemBG.color = originalUIColor;
        }

        newItemUI.SetActive(true);
    }

    public void SetUIForDessert(CandySO dessertSO)
    {
        itemSpriteImage.sprite = dessertSO.dessertSprite;
        itemNameText.text = dessertSO.candyName;
        itemDescriptionText.text = dessertSO.description;
        itemTypeText.text = "Type: Dessert";
        itemFlavorsText.text = "Flavor: " + dessertSO.flavorType;

        dessertSO.isDiscovered = true;

        if (shopUI.activeSelf)
        {
            newItemBG.color = newItemUIColorForShopMenu;
        }
        else
        {
            newItemBG.color = originalUIColor;
        }

        newItemUI.SetActive(true);
    }
}
