/*
 * The TreeState assets in order; GetTreeStateList returns the stored array itself.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TreeStatesList", menuName = "TreeStatesList")]
public class TreeStatesList : AssetList<TreeState>
{
    public TreeState[] GetTreeStateList()
    {
        return items;
    }
}
