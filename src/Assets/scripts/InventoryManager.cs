/*
 * Holds the ingredient and candy lists, adds to their bag counts and decides which candy a set of
 * ingredients makes. Adding an undiscovered ingredient raises the new-item popup. MakeCandy relies
 * on Start having sized the flavor tally from the Flavor enum.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryManager : MonoBehaviour
{
    [SerializeField] private IngredientsList ingredientsList;
    [SerializeField] private CandiesList candiesList;

    private int numOfFlavors;
    [SerializeField] private SFXManager sfxManagerScript;

    [SerializeField] private GameObject newItemUI;
    private NewItemUISetter setter;

    private MetricsManager metric;

    void Start()
    {
        // Every Flavor value cast to int indexes the tally array in MakeCandy, so each one must be
        // below this count.
        numOfFlavors = System.Enum.GetNames(typeof(Flavor)).Length;
        setter = newItemUI.GetComponent<NewItemUISetter>();
        metric = GameObject.Find("GameManager").GetComponent<MetricsManager>();
    }

    void Update()
    {
        
    }

    public IngredientsList GetIngredientsList()
    {
        return ingredientsList;
    }

    public CandiesList GetCandiesList()
    {
        return candiesList;
    }

    public void AddIngredient(int ingredIndex, int amount)
    {
        // The count is added before the discovery check, so an undiscovered ingredient is already
        // counted when its popup opens.
        ingredientsList.Get(ingredIndex).addToNumInBag(amount);
        //if button is clicked, then this method should be called

        if (ingredientsList.Get(ingredIndex).isDiscovered == false)
        {
            setter.doNotCloseUI = true;
            setter.SetUIForIngredient(ingredientsList.Get(ingredIndex));
        }

    }

    public void AddCandy(int candyIndex, int amount)
    {
        candiesList.Get(candyIndex).addToNumInBag(amount);
    }

    /// <summary>
    /// Fewer than 4 ingredients give null. Flavors are tallied across all ingredients and the most
    /// frequent wins, ties going to the lowest index; counts of [2,3,3] pick 1, because only a
    /// strictly larger count replaces. The first candy in list order with that flavor whose every
    /// main ingredient appears among the inputs is returned, and extra inputs are allowed. This
    /// method changes no counts in either mode; check only suppresses the metric and the sound.
    /// </summary>
    public CandySO MakeCandy(List<IngredientSO> ing, bool check) //check = true, inventory doesn't change
    {
        if (ing.Count < 4)
        {
            return null;
        }


        int[] counts = new int[numOfFlavors];

        for (int i = 0; i < ing.Count; i++)
        {
            for (int j = 0; j < ing[i].flav.Length; j++)
            {
                counts[(int)ing[i].flav[j]]++;
            }
        }

        int index = 0; //index of the flavor that appears the most in counts array
        for (int i = 0; i < counts.Length; i++)
        {
            if (counts[index] < counts[i])
            {
                index = i;
            }
        }

        for (int i = 0; i < candiesList.Length(); i++)
        {
            if ((int)candiesList.Get(i).flavorType == index)
            {
                bool same = true;
                for (int j = 0; j < candiesList.Get(i).mainIngredient.Length; j++)
                {
                    bool b = false;
                    for (int k = 0; k < ing.Count; k++)
                    {
                        if (ing[k] == candiesList.Get(i).mainIngredient[j])
                        {
                            b = true;
                            break;
                        }
                    }
                    if (b == false)
                    {
                        same = false;
                        break;
                    }
                }

                if (same == true)
                {
                    if (check == false)
                    {
                        metric.AddToDessertsMade(1);

                        sfxManagerScript.PlaySoundEffect("makeDessert");
                    }
                    return candiesList.Get(i);
                }
            }
        }
        return null;

    }
}
