using UnityEngine;
using UnityEngine.UI;

public class AddIngredientButton : MonoBehaviour
{

    //Ingredient scriptable object to add
    [SerializeField] IngredientSO whatToAdd;

    //For adding the ingredient to the recepie
    [SerializeField] RecepiesScript rs;
    [SerializeField] Text recepieAmountText;

    SFXManager sfxManagerScript;

    // Start is called before the first frame update
    void Start()
    {
        sfxManagerScript = GameObject.Find("SFXHolder").GetComponent<SFXManager>();

        updateAmount();

    }

    public void addThing()
    {
        // The bag count drops only when the recipe accepts the ingredient. The zero check runs
        // first, so an empty bag never reaches AddIngredient.
        if (whatToAdd.getNumInBag() > 0 && rs.AddIngredient(whatToAdd))
        {
            whatToAdd.addToNumInBag(-1);
        }

    }

    //Updates what number is shown on ui
    public void updateAmount()
    {
        recepieAmountText.text = whatToAdd.getNumInBag().ToString();
    }

}
