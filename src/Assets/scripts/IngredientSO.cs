using UnityEngine;

[CreateAssetMenu(fileName = "Ingredient", menuName = "Ingredient")]
public class IngredientSO : BagItemSO
{
    public string ingredName;
    public string description;
    public Sprite ingredSprite;
    public Flavor[] flav;
    public bool isDiscovered;
    public int ingredIndex; //place in the IngredientsList
    public float respawnTime; //seconds before a picked up ingredient comes back
}
