/*
 * Calls the game's managers directly, with no clicks. Make turns ingredient indexes into a list
 * for InventoryManager.MakeCandy, and the request test drives RequestManager's take, unlock and
 * finish calls.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RulesTests : Play
{
    /// <summary>
    /// Each index picks from the asset ingredient list, and repeats are allowed.
    /// </summary>
    private static CandySO Make(params int[] ingredients)
    {
        return Script<InventoryManager>().MakeCandy(ingredients.Select(i => A.ingredients[i]).ToList(), true);
    }

    [Fact]
    public void DessertNeedsFourIngredientsItsDominantFlavourAndItsMainIngredients()
    {
        InGame();
        Assert.Null(Make(1, 1, 0)); // fewer than four
        Assert.Equal(A.desserts[0], Make(1, 1, 1, 0)); // sour wins
        Assert.Equal(A.desserts[1], Make(0, 5, 1, 0)); // sweet wins
        // Five ingredients are also accepted and make the third dessert.
        Assert.Equal(A.desserts[2], Make(3, 3, 3, 2, 4));
        Assert.Null(Make(0, 0, 0, 1)); // sweet, but no honey comb
        Assert.Null(Make(3, 3, 3, 4)); // salty, but no cocoa bean
    }

    [Fact]
    public void RequestsAreOnlyTakenWhenFreeAndOnlyFinishedWithEnoughDesserts()
    {
        InGame();
        RequestManager requests = Script<RequestManager>();
        requests.TakeRequest(A.requests[0]);
        // Taking the same request twice, then a locked one, leaves one pending and none available.
        requests.TakeRequest(A.requests[0]);
        requests.TakeRequest(A.requests[1]); // not unlocked yet
        Assert.Equal(1, requests.GetPendingLength());
        Assert.Equal(0, requests.GetAvailableLength());

        requests.UnlockRequest(A.requests[1]);
        requests.TakeRequest(A.requests[1]);
        A.desserts[1].addToNumInBag(1);
        // With one dessert and two asked for, finishing fails, keeps the dessert, and leaves the
        // request pending.
        Assert.False(requests.FinishRequest(A.requests[1])); // two asked for
        Assert.Equal(1, A.desserts[1].getNumInBag());
        Assert.Equal(2, requests.GetPendingLength());
        Assert.Empty(A.requestList.GetFinishedRequestsList());
    }
}
