using UnityEngine;

/// <summary>
/// Tags a world object with the ingredient asset it stands for and its size tier.
/// </summary>
public class IngredientScript : MonoBehaviour
{
    public IngredientSO thisIngredient;

    public int ingredientSizeTier;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
