/*
 * Plays the shop in the game scene. It opens the shop, switches its four tabs, fills recipe slots
 * and bakes, takes and delivers requests, and browses the journal. Most tests get there through
 * Play's OpenShop, which first ends the tutorial with F7, because during the tutorial the interact
 * key at the shop shows a warning. Clickable reads a Button's interactable flag, and Sprite reads
 * an Image's sprite name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
    private static bool Clickable(string name)
    {
        return Obj(name).GetComponent<Button>().interactable;
    }

    private static string Sprite(string name)
    {
        // Gives null when the Image has no sprite.
        return Obj(name).GetComponent<Image>().sprite?.name;
    }

    [Fact]
    public void ShopOpensSwitchesTabsAndLeavingPutsThingsBack()
    {
        InGame();
        Press(KeyCode.F7);
        Wait(2, KeyCode.W);
        Assert.True(Shown("OpenShopPrompt"));
        Press(KeyCode.E);
        Assert.True(Shown("ShopUI"));
        Assert.False(Shown("GameUI") || Shown("OpenShopPrompt"));
        Assert.True(OutOfControl);
        Assert.Equal("Shop", Snapshot);

        string[] tabs = { "Recipes", "Requests", "ShopJournal", "ShopInventory" };
        foreach (string tab in tabs)
        {
            // The button name is built by stripping "Shop" and adding it back in front.
            // "ShopJournal" becomes ShopJournalTab, and "Recipes" becomes ShopRecipesTab.
            Click("Shop" + tab.Replace("Shop", "") + "Tab");
            foreach (string other in tabs)
            {
                // Only the page of the clicked tab is active.
                Assert.Equal(other == tab, Shown(other));
            }
        }

        // recipe ingredients go back to the bag, a made dessert goes into it
        A.ingredients[1].addToNumInBag(4);
        A.ingredients[0].addToNumInBag(1);
        Click("ShopRecipesTab");
        // One lemon drop in a slot leaves 3 in the bag. Closing the shop with E hands it back, so
        // the bag shows 4.
        Click("AddLemonDrop");
        Assert.Equal(3, A.ingredients[1].getNumInBag());
        Press(KeyCode.E);
        Assert.False(Shown("ShopUI"));
        Assert.True(Shown("GameUI"));
        Assert.True(InControl);
        Assert.Equal("Area1", Snapshot);
        Assert.Equal(4, A.ingredients[1].getNumInBag());

        Press(KeyCode.E);
        Click("ShopRecipesTab");
        foreach (string add in new[] { "AddLemonDrop", "AddLemonDrop", "AddLemonDrop", "AddSugarBerry" })
        {
            Click(add);
        }
        // Four ingredients make a dessert. Escape closes the shop, and the dessert is already in
        // the bag.
        Click("MakeButton");
        Press(KeyCode.Escape);
        Assert.False(Shown("ShopUI"));
        Assert.Equal(1, A.desserts[0].getNumInBag());
    }

    [Fact]
    public void BakingTakesIngredientsMakesTheDessertAndPutsItInTheBag()
    {
        InGame();
        OpenShop();
        A.ingredients[1].addToNumInBag(3);
        A.ingredients[0].addToNumInBag(1);
        Click("ShopRecipesTab");
        // The add button's label shows the bag count, 3, and falls to 0 as each drop fills the
        // next slot.
        Assert.Equal("3", Obj("AddLemonDrop").GetComponentInChildren<Text>().text);
        for (int i = 1; i <= 3; i++)
        {
            Click("AddLemonDrop");
            Assert.Equal("Lemon DropSprite", Sprite("RecipeSlot" + i + "Ingredient"));
            // Make stays unclickable until four ingredients are in.
            Assert.False(Clickable("MakeButton"));
        }
        Assert.Equal("0", Obj("AddLemonDrop").GetComponentInChildren<Text>().text);
        Click("AddSugarBerry");
        Assert.True(Clickable("MakeButton"));

        Click("MakeButton");
        // Baking shows the result and its sparkle, and clears the slots. It uses up all four
        // ingredients.
        Assert.True(Shown("Result"));
        Assert.Equal("Shrinking Tart", Text("ResultName"));
        Assert.Equal("Shrinking TartSprite", Sprite("ResultImage"));
        Assert.True(Obj("Sparkle").GetComponent<Animator>().GetBool("sparkle"));
        Assert.False(Shown("RecipeSlot1Ingredient"));
        Assert.Equal(0, A.ingredients[1].getNumInBag() + A.ingredients[0].getNumInBag());

        // The result button closes the result, adds the dessert to the bag, and opens the new-item
        // panel.
        Click("ResultButton");
        Assert.False(Shown("Result"));
        Assert.Equal(1, A.desserts[0].getNumInBag());
        Assert.True(Shown("NewItemUI"));
        Assert.Equal("Type: Dessert", Text("NewItemType"));
        Assert.Equal("Flavor: Sour", Text("NewItemFlavors"));
    }

    [Fact]
    public void RecipeHoldsFiveAndASlotGivesBackOne()
    {
        InGame();
        OpenShop();
        A.ingredients[0].addToNumInBag(1);
        A.ingredients[1].addToNumInBag(5);
        Click("ShopRecipesTab");
        Click("AddSugarBerry");
        for (int i = 0; i < 5; i++)
        {
            Click("AddLemonDrop");
        }
        Assert.Equal(1, A.ingredients[1].getNumInBag()); // the sixth stays in the bag

        // Clicking slot 1 returns the sugar berry, and the lemon drops move up one slot, leaving
        // slot 5 empty.
        Click("RecipeSlot1");
        Assert.Equal(1, A.ingredients[0].getNumInBag());
        Assert.Equal(1, A.ingredients[1].getNumInBag());
        Assert.Equal("Lemon DropSprite", Sprite("RecipeSlot1Ingredient"));
        Assert.False(Shown("RecipeSlot5Ingredient"));
    }

    [Fact]
    public void RequestsAreTakenAndDeliveredAndUnlockTheNext()
    {
        InGame();
        OpenShop();
        Click("ShopRequestsTab");
        Click("AvailableTab");
        // Only one request is available at the start.
        Assert.Equal("From: Mad Hatter", Obj("Available1").GetComponentInChildren<Text>().text);
        Assert.False(Shown("Available2"));
        Assert.Equal("A Crunchy Favour", Text("AvailableTitle"));
        Assert.Equal("- Mad Hatter", Text("AvailableFrom"));
        Assert.Equal("x 1", Text("AvailableAmount1"));
        Assert.Equal("Salty CrunchSprite", Sprite("AvailableDessert1"));

        // Taking it empties the available list and shows the empty text.
        Click("TakeButton");
        Assert.False(Shown("Available1") || Shown("AvailableDetails"));
        Assert.True(Shown("AvailableEmptyText"));
        Click("TakenTab");
        Assert.Equal("Mad Hatter", Text("Taken1From"));
        Assert.Equal("Empty", Text("Taken2From"));
        // A taken slot with no request in it can't be clicked.
        Assert.False(Clickable("Taken2"));
        Click("Taken1");
        Assert.True(Shown("TakenDetails"));
        Assert.Equal("Bring me a Salty Crunch for my tea.", Text("TakenText"));

        // Delivering without the dessert shows a warning and disables the button. The warning is
        // gone after 2.1 seconds.
        Click("DeliverButton");
        Assert.True(Shown("NotEnoughDesserts"));
        Assert.False(Obj("DeliverButton").GetComponent<Button>().enabled);
        Wait(2.1f);
        Assert.False(Shown("NotEnoughDesserts"));

        A.desserts[2].addToNumInBag(1);
        // With a Salty Crunch, delivering spends it and shows the reward. The response types out:
        // 1 to 5 characters at first, the write sound plays by 0.1 seconds, and the full text
        // shows after 2 more.
        Click("DeliverButton");
        Assert.Equal(0, A.desserts[2].getNumInBag());
        Assert.True(Shown("Reward"));
        Assert.Equal("- Mad Hatter", Text("RewardBy"));
        TMPro.TextMeshProUGUI response = Obj("RewardText").GetComponent<TMPro.TextMeshProUGUI>();
        Assert.InRange(response.visibleText.Length, 1, 5);
        Wait(0.1f);
        Assert.Equal("writeSFX", Obj("SFXHolder").GetComponent<AudioSource>().clip.name);
        Wait(2);
        Assert.Equal("Splendid! Now my tea is salty. Come back for more?", response.visibleText);
        // The delivered request is finished, and the next one is now free at index 0.
        Assert.Equal(new[] { A.requests[0] }, A.requestList.GetFinishedRequestsList());
        Assert.Equal(A.requests[1], A.requestList.GetFree(0));
    }

    [Fact]
    public void JournalListsWhatIsDiscoveredOrFinishedAndShowsANote()
    {
        InGame();
        OpenShop();
        Click("ShopJournalTab");
        // Each journal tab has its own empty text.
        Assert.Equal("I haven't gathered any ingredients yet. I can record information by picking up ingredients!", Text("ShopJournalEmpty"));
        Assert.False(Shown("ShopNote1"));
        Click("ShopJournalDessertsTab");
        Assert.Equal("I haven't baked any desserts yet. I can bake some in the shop!", Text("ShopJournalEmpty"));
        Click("ShopJournalRequestsTab");
        Assert.Equal("I don't have any notes right now. I can get information by finishing requests!", Text("ShopJournalEmpty"));

        // Discovery flags and a finished request are set through the asset lists directly.
        A.ingredients[2].isDiscovered = true;
        A.desserts[2].isDiscovered = true;
        A.requestList.insertToTaken(A.requests[0]);
        A.requestList.finishFromTaken(A.requests[0]);
        Click("ShopJournalIngredientsTab");
        Assert.False(Shown("ShopJournalEmpty"));
        Assert.Equal("Cocoa Bean", Text("ShopNote1Name"));
        Assert.False(Shown("ShopNote2"));
        Click("ShopNote1");
        Assert.Equal("Cocoa Bean", Text("ShopNoteTitle"));
        Assert.Equal("Bitter, with a sweet heart.", Text("ShopNoteText"));
        Assert.Equal("Cocoa BeanSprite", Sprite("ShopNotePicture"));
        // The flavour labels with no flavour read empty.
        Assert.Equal(new[] { "Bitter", "Sweet", "" }, new[] { Text("ShopNoteFlavor1"), Text("ShopNoteFlavor2"), Text("ShopNoteFlavor3") });
        Assert.True(Shown("ShopFlavorLabel"));

        Click("ShopJournalDessertsTab");
        Click("ShopNote1");
        Assert.Equal("Salty Crunch", Text("ShopNoteTitle"));
        Assert.Equal("Salty", Text("ShopNoteFlavor1"));

        Click("ShopJournalRequestsTab");
        Assert.Equal("The Hatter's Hat", Text("ShopNote1Name"));
        Click("ShopNote1");
        Assert.Equal("Splendid! Now my tea is salty. Come back for more?", Text("ShopNoteText"));
        // A request note shows no picture and no flavour label.
        Assert.False(Shown("ShopNotePicture") || Shown("ShopFlavorLabel"));
    }
}
