/*
 * Moves requests through the shared RequestList by taking them, finishing them once the bag holds
 * every requested amount, and unlocking follow-up requests. The remaining methods pass queries and
 * resets straight through to that list. Finishing also deducts the ingredients, plays a sound,
 * shows the response and counts the completion in the metrics.
 */
using System.Collections.Generic;
using UnityEngine;

public class RequestManager : MonoBehaviour
{   //Used to track requests, moving between 3 states
    [SerializeField]
    private RequestList requestsList;
    [SerializeField]
    private SFXManager sfxManagerScript;
    [SerializeField]
    private RequestListScript rls;
    private MetricsManager metric;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a GameObject named "GameManager" carrying a MetricsManager, which FinishRequest
        // uses.
        metric = GameObject.Find("GameManager").GetComponent<MetricsManager>();
    }

    public void TakeRequest(RequestsSO Index)
    {
        if (requestsList.insertToTaken(Index))
        {
            sfxManagerScript.PlaySoundEffect("takeRequest");
        }
    }

    public bool FinishRequest(RequestsSO Index)
    {
        // Checks every item before deducting any, so nothing is taken when even one falls short;
        // requestedAmount is indexed alongside requestedItem.
        for (int i = 0; i < Index.requestedItem.Length; i++)
            if (Index.requestedItem[i].getNumInBag() < Index.requestedAmount[i])
                return false;

        // Deducts by adding the negative amount, for example needing 3 of an item with 5 in the
        // bag leaves 2.
        for (int i = 0; i < Index.requestedItem.Length; i++)
            Index.requestedItem[i].addToNumInBag(-Index.requestedAmount[i]);

        requestsList.finishFromTaken(Index);
        sfxManagerScript.PlaySoundEffect("finishRequest");
        rls.ShowResponse(Index);
        metric.AddToRequestsCompleted(1);

        // Follow-up requests are unlocked only after the finish has been recorded and rewarded.
        foreach (RequestsSO response in Index.unlocks){
            UnlockRequest(response);
        }

        return true;
    }

    public void UnlockRequest(RequestsSO r) {
        requestsList.AddToFree(r);
    }

    public RequestList GetAll()
    {
        return requestsList;
    }
    
    public int GetAllRequestsCount()
    {
        return (requestsList.GetAllRequestsLength());
    }
    public List<RequestsSO> GetAllRequests()
    {
        return (requestsList.GetAllRequestsList());
    }

    public void SetFreeRequests(List<RequestsSO> list)
    {
        requestsList.SetFreeRequests(list);
    }

    /// <summary>
    /// Despite the name, this empties all four collections of the list, including the free and
    /// all-requests ones.
    /// </summary>
    public void RemovefromTakenAndFinished()
    {
        requestsList.ClearTaken();
        requestsList.ClearFinished();
        requestsList.ClearAll();
        requestsList.ClearFree();
    }

    public void PutInitialRequest()
    {
        requestsList.InsertInitialRequest();
    }

    public int GetPendingLength()
    {
        return requestsList.GetTakenLength();
    }
    public RequestsSO GetPending(int i)
    {
        return requestsList.GetTaken(i);
    }
    
    public int GetAvailableLength()
    {
        return requestsList.GetFreeLength();
    }

    public RequestsSO GetAvailable(int i)
    {
        return requestsList.GetFree(i);
    }
}
