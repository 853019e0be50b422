/*
 * Plays the game through the helpers of the Play base class and checks its in-world interactions:
 * picking up, climbing, petting, feeding, riding and how creatures move. Each test starts with
 * InGame(), moves the player with timed key holds or GoTo, reads the interaction prompt, presses E
 * and asserts on UI text, bag counts, components and positions. Many assertions depend on elapsed
 * time, so they rely on the game's fade, cooldown and movement durations.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class WorldTests : Play
{
    /// <summary>
    /// Gives an empty string while the prompt object is inactive, so tests can assert that no
    /// interaction is offered by comparing with "".
    /// </summary>
    private static string Prompt
    {
        get { return Obj("InteractPrompt").activeSelf ? Text("InteractPrompt") : ""; } // shown while the game UI is
    }

    [Fact]
    public void PickingUpAnIngredientFillsTheBagShowsTheCardAndItComesBack()
    {
        InGame();
        // Holding D for 0.8 seconds should bring the player within pickup range of the first
        // ingredient.
        Wait(0.8f, KeyCode.D);
        Assert.Equal("'E' to Pick Up", Prompt);

        Press(KeyCode.E);
        // Index 0 of the ingredient list is the Sugar Berry named in the texts checked below.
        Assert.Equal(1, A.ingredients[0].getNumInBag());
        Assert.Equal("Picked up a Sugar Berry!", Text("PickedUpText"));
        Assert.True(Shown("PickedUpText"));
        Assert.True(Shown("NewItemUI"));
        Assert.Equal("Sugar Berry", Text("NewItemName"));
        Assert.Equal("A berry that grows sugar on its skin.", Text("NewItemDescription"));
        Assert.Equal("Type: Ingredient", Text("NewItemType"));
        Assert.Equal("Flavors: Sweet", Text("NewItemFlavors"));
        Wait(0.3f);
        // Once picked up, the berry object hides and, with nothing else in range, the prompt
        // clears.
        Assert.False(Shown("Sugar Berry"));
        Assert.Equal("", Prompt);
        // A second E press while the card is open closes it instead of picking anything up.
        Press(KeyCode.E);
        Assert.False(Shown("NewItemUI"));

        Wait(2f);
        Assert.False(Shown("PickedUpText")); // faded out
        // About two seconds later the berry is shown again and can be picked up once more.
        Assert.True(Shown("Sugar Berry"));
        Assert.Equal("'E' to Pick Up", Prompt);
        Press(KeyCode.E);
        Assert.Equal(2, A.ingredients[0].getNumInBag());
        // The item card shows only the first time an item enters the bag, so this pickup raises
        // the count to 2 without it.
        Assert.False(Shown("NewItemUI")); // known by now
    }

    [Fact]
    public void ClimbingPutsThePlayerOnTheLedge()
    {
        InGame();
        Wait(1.2f, KeyCode.A);
        Assert.Equal("'E' to Climb", Prompt);
        Press(KeyCode.E);
        Near(new Vector3(-6, 3, -3), Player.transform.position);

        // a ledge beside an ingredient is next once the ingredient is picked up
        Obj("Ledge").transform.position = new Vector3(5.6f, 0, 0);
        GoTo("Sugar Berry", 0.5f);
        Assert.Equal("'E' to Pick Up", Prompt);
        Press(KeyCode.E);
        Wait(0.3f);
        Assert.Equal("'E' to Climb", Prompt);
        Press(KeyCode.E);
        // Because the ledge moved, the climb lands at a different spot than the first climb.
        Near(new Vector3(-7.1f, 3, -3), Player.transform.position);
    }

    [Fact]
    public void PettingEmitsPlaysAndRaisesTheCreaturesEvents()
    {
        InGame();
        int gifts = 0;
        for (int i = 0; i < 10; i++)
        {
            GoTo("Bunny");
            Assert.Equal("'E' to Pet", Prompt);
            Press(KeyCode.E);
            // Each pet adds 15 particles and none have died yet, so after the third pet the count
            // is 45.
            Assert.Equal(15 * (i + 1), Obj("Bunny").GetComponent<ParticleSystem>().particleCount);
            Assert.True(Player.GetComponent<Animator>().GetBool("Petting"));
            Assert.Equal("petCreatureSFX", Obj("SFXHolder").GetComponent<AudioSource>().clip.name);
            // Index 5 of the ingredient list holds the gift; its count after the last pet is the
            // total given.
            gifts = A.ingredients[5].getNumInBag();
            // 1.6 seconds between pets lets each one finish before the next E press.
            Wait(1.6f);
        }
        Assert.True(Obj("Main Camera").GetComponent<Animator>().GetBool("petZoom"));
        // Over 10 pets the gift must come at least once and not every time.
        Assert.InRange(gifts, 1, 9); // the gift comes at the give chance
    }

    [Fact]
    public void FeedingUsesTheDessertGrowsTheCreatureAndHandsOnToPetting()
    {
        InGame();
        GoTo("Caterpillar", 2.5f);
        Assert.Equal("'E' to Feed", Prompt);
        Press(KeyCode.E);
        // With no dessert in the bag, feeding only shows this message, and it hides again within
        // 2.1 seconds.
        Assert.True(Obj("NotEnoughMessage").activeSelf);
        Wait(2.1f);
        Assert.False(Obj("NotEnoughMessage").activeSelf);

        A.desserts[2].addToNumInBag(3);
        Press(KeyCode.E);
        // Adding 3 and feeding once leaves 2, showing that one dessert is used per feed.
        Assert.Equal(2, A.desserts[2].getNumInBag());
        Assert.Equal("feedCreatureSFX", Obj("SFXHolder").GetComponent<AudioSource>().clip.name);
        // interact() still returns true while the creature is growing, but the bag count is
        // unchanged.
        Assert.True(Obj("Caterpillar").GetComponent<FeedableThingLargify>().interact()); // still growing: not fed again
        Assert.Equal(2, A.desserts[2].getNumInBag());
        Wait(2.1f);
        // Each feed roughly doubles the scale: about 2 after the first and about 4 after the
        // second.
        Assert.InRange(Obj("Caterpillar").transform.localScale.x, 1.9f, 2f);
        // The larger creature has a larger interaction range, so the player stands farther away.
        GoTo("Caterpillar", 3.2f); // its range has grown
        Assert.Equal("'E' to Feed", Prompt);
        Press(KeyCode.E);
        Assert.Equal(1, A.desserts[2].getNumInBag());
        Wait(2.1f);
        Assert.InRange(Obj("Caterpillar").transform.localScale.x, 3.8f, 4f);

        // After the second feed the creature becomes pettable, and petting uses no dessert.
        Assert.Equal("'E' to Pet", Prompt);
        Press(KeyCode.E);
        Assert.Equal(1, A.desserts[2].getNumInBag());
        // The feeding component is removed once growth is complete.
        Assert.Null(Obj("Caterpillar").GetComponent<FeedableThingLargify>());
    }

    [Fact]
    public void RidingFadesCarriesThePlayerAndGivesControlBack()
    {
        InGame();
        GoTo("FlyingFish");
        Assert.Equal("'E' to Ride", Prompt);
        Press(KeyCode.E);
        Assert.True(Shown("FadePanel"));
        Assert.False(Player.GetComponent<ThirdPersonUserControl>().enabled);
        Wait(1.1f);
        Near(new Vector3(-60, 0, 0), Player.transform.position);
        Assert.True(Obj("FadeImage").GetComponent<Image>().color.a > 0.9f);
        GoTo("FlyingFish");
        // This press comes while the first ride is still running, so no second ride starts.
        Press(KeyCode.E); // no second ride while one runs
        Wait(2.6f);
        // By 2.6 seconds the fade panel is gone and the player is back under their own control.
        Assert.True(Player.transform.position.x > -40);
        Assert.False(Shown("FadePanel"));
        Assert.True(Player.GetComponent<ThirdPersonUserControl>().enabled);

        // quitting to the menu in the middle of a ride, the next game still picks up
        GoTo("FlyingFish");
        Press(KeyCode.E);
        // Quitting during a ride must not leave ride state behind: in the new game, picking up the
        // berry still works.
        Press(KeyCode.Escape);
        Click("QuitToMenuButton");
        Click("StartButton");
        Press(KeyCode.E);
        GoTo("Sugar Berry");
        Press(KeyCode.E);
        Assert.Equal(1, A.ingredients[0].getNumInBag());
    }

    [Fact]
    public void CreaturesRoamChaseOnlyASmallPlayerGoHomeAndFollowTheirPaths()
    {
        InGame();
        GameObject bunny = Obj("Bunny"), home = Obj("BunnyHome"), fish = Obj("FlyingFish");
        Vector3 start = bunny.transform.position;
        Wait(3);
        Assert.NotEqual(start, bunny.transform.position);
        // Roaming keeps the bunny within about 3 units of its home.
        Assert.InRange((bunny.transform.position - home.transform.position).magnitude, 0, 3.1f);
        Assert.InRange(Obj("Bird").transform.position.y, 4.9f, 11.1f);
        Assert.NotEqual(8f, Obj("Bird").transform.position.y);

        // the path flier reaches its second node, waits there, then heads back
        Wait(6.6f);
        // The fish stops about one unit short of its second node and stays still there for 1.4
        // seconds.
        Assert.InRange((fish.transform.position - Obj("FishNode2").transform.position).magnitude, 0.9f, 1.05f);
        Vector3 waiting = fish.transform.position;
        Wait(1.4f);
        Assert.Equal(waiting, fish.transform.position);
        Wait(1);
        // Moving toward larger z after the wait shows that it has turned back along its path.
        Assert.True(fish.transform.position.z > waiting.z + 0.3f);

        // too far from home, it goes home
        bunny.transform.position = home.transform.position + new Vector3(10, 0, 0);
        Wait(2);
        // Placed 10 units from home, the bunny moves about 2 units back toward it in 2 seconds.
        Assert.InRange((bunny.transform.position - home.transform.position).magnitude, 7.5f, 8.5f);
        Wait(8);

        foreach (bool small in new[] { false, true })
        {
            A.desserts[0].addToNumInBag(1);
            // Each pass adds one of dessert 0 and presses a different key, so the two passes
            // differ only in whether the player is small.
            Press(small ? KeyCode.Alpha1 : KeyCode.R);
            bunny.transform.position = home.transform.position;
            bunny.transform.eulerAngles = Vector3.zero;
            Player.transform.position = home.transform.position + new Vector3(0, 0, 4);
            Wait(0.5f);
            Vector3 toPlayer = Player.transform.position - bunny.transform.position;
            toPlayer.Normalize();
            Vector3 heading = bunny.GetComponent<Rigidbody>().velocity;
            heading.Normalize();
            // A dot product above 0.99 means the bunny's velocity points within about 8 degrees of
            // the player, and this holds only in the small pass.
            Assert.Equal(small, Vector3.Dot(toPlayer, heading) > 0.99f);
        }
    }
}
