/*
 * Tracks requests through the free, taken and finished lists, plus allRequests, which records
 * every request ever added as free. A request moves from free to taken to finished through
 * AddToFree, insertToTaken and finishFromTaken.
 */
using System.Collections.Generic;
using UnityEngine;

//The requests in their states: available (free), pending (taken) and finished
[CreateAssetMenu(fileName = "RequestList", menuName = "RequestList")]
public class RequestList : ScriptableObject
{
    [SerializeField] private RequestsSO initialRequest;
    [SerializeField] private List<RequestsSO> allRequests; //every request made available so far
    [SerializeField] private List<RequestsSO> freeRequests;
    [SerializeField] private List<RequestsSO> takenRequests;
    [SerializeField] private List<RequestsSO> finishedRequests;

    public void AddToFree(RequestsSO r)
    {
        // The request goes on both lists, so a request added twice appears twice in each.
        freeRequests.Add(r);
        allRequests.Add(r);
    }

    public void InsertInitialRequest()
    {
        AddToFree(initialRequest);
    }

    //false when the request isn't free to take
    public bool insertToTaken(RequestsSO r)
    {
        // List.Remove returns false when the request is not on the free list, so taking one twice,
        // or taking one that was never added, changes nothing.
        if (!freeRequests.Remove(r))
        {
            return false;
        }
        takenRequests.Add(r);
        return true;
    }

    public void finishFromTaken(RequestsSO r)
    {
        takenRequests.Remove(r);
        finishedRequests.Add(r);
    }

    public void SetFreeRequests(List<RequestsSO> list)
    {
        // The given list is stored itself, not copied, so later changes through either reference
        // show in both.
        freeRequests = list;
    }

    public void ClearTaken()
    {
        takenRequests.Clear();
    }

    public void ClearFinished()
    {
        finishedRequests.Clear();
    }

    public void ClearAll()
    {
        // Clears only the record of every request; the free, taken and finished lists keep their
        // entries.
        allRequests.Clear();
    }

    public void ClearFree()
    {
        freeRequests.Clear();
    }

    public int GetTakenLength()
    {
        return takenRequests.Count;
    }

    public RequestsSO GetTaken(int i)
    {
        return takenRequests[i];
    }

    public int GetFreeLength()
    {
        return freeRequests.Count;
    }

    public RequestsSO GetFree(int i)
    {
        return freeRequests[i];
    }

    public int GetAllRequestsLength()
    {
        return allRequests.Count;
    }

    public List<RequestsSO> GetAllRequestsList()
    {
        return allRequests;
    }

    public List<RequestsSO> GetFinishedRequestsList()
    {
        return finishedRequests;
    }
}
