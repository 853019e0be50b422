/*
 * A dessert asset: a bag count plus its name, text, sprite, flavour, main ingredients, discovered
 * flag and list index.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Dessert", menuName = "Dessert")]
public class CandySO : BagItemSO
{
    public string candyName;
    public string description;
    public Sprite dessertSprite;
    public Flavor flavorType;
    public IngredientSO[] mainIngredient;
    public bool isDiscovered;
    public int candyIndex; //place in the CandiesList
}
