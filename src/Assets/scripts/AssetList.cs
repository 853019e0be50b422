using UnityEngine;

// A list of assets kept in order, such as every ingredient of the game
public abstract class AssetList<T> : ScriptableObject
{
    [SerializeField] protected T[] items;

    public int Length()
    {
        return items.Length;
    }

    public T Get(int i)
    {
        return items[i];
    }
}
