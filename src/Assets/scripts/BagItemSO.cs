using UnityEngine;

// What ingredients and desserts share: how many of them are in the bag
public abstract class BagItemSO : ScriptableObject
{
    [SerializeField] private int numInBag;

    public int getNumInBag()
    {
        return numInBag;
    }

    public void addToNumInBag(int amount) //negative to take
    {
        numInBag += amount;
    }

    public void replaceNumInBag(int amount)
    {
        numInBag = amount;
    }
}
