/*
 * The game's ingredients in order; GetIngredientList returns the stored array itself.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "IngredientsList", menuName = "IngredientsList")]
public class IngredientsList : AssetList<IngredientSO>
{
    public IngredientSO[] GetIngredientList()
    {
        return items;
    }
}
