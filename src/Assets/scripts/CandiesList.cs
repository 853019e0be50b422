/*
 * The game's desserts in order; GetCandyList returns the stored array itself.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CandiesList", menuName = "CandiesList")]
public class CandiesList : AssetList<CandySO>
{
    public CandySO[] GetCandyList()
    {
        return items;
    }
}
