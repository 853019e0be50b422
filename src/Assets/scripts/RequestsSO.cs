using UnityEngine;

[CreateAssetMenu(fileName = "Request", menuName = "Request")]
public class RequestsSO : ScriptableObject
{
    public string requestTitle;
    public string requestText;
    public string reward; //short title of the reward, listed in the journal
    public string finishInfo; //the customer's response when delivered
    public CustomerSO requestGiver;
    public CandySO[] requestedItem;
    public int[] requestedAmount; //one per item
    public RequestsSO[] unlocks; //made available when this one is finished
}
