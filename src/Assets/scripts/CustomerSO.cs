/*
 * A customer asset whose name and icon are set in the editor and are only read through the two
 * getters.
 */
using UnityEngine;

// The customer who gives a request
[CreateAssetMenu(fileName = "Customer", menuName = "Customer")]
public class CustomerSO : ScriptableObject
{
    [SerializeField] private string customerName;
    [SerializeField] private Sprite icon;

    public string GetName()
    {
        return customerName;
    }

    public Sprite GetIcon()
    {
        return icon;
    }
}
