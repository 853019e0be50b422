/*
 * Holds whether one tree has been healed, as a serialized flag that makeHealed sets either way.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TreeState", menuName = "TreeState")]
public class TreeState : ScriptableObject
{
    [SerializeField] private bool healed;

    public void makeHealed(bool h)
    {
        healed = h;
    }
}
