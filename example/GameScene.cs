/*
 * Builds the game scene's objects and wires its components together. The manager components all
 * sit on one GameManager object and are created first, so the UI buttons built afterwards can
 * capture them in click callbacks. The world, UI panels, shop, requests, bag, journals, tutorial
 * and creatures follow. A run of Set calls at the end then hands each manager the objects it
 * needs, once every one of them exists. Helper methods build repeated widgets: request details,
 * numbered text lists, request slots, journals, tutorial steps and pettable creatures.
 */
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using static SceneBuilder;

// The game scene (build index 1): the world with its player, ingredients, ledge, shop and creatures,
// and the game's UI, with what the scripts look up on the GameManager object sitting there
public static class GameScene
{
    public static void Build(GameAssets a)
    {
        Add<EventSystem>(Obj("EventSystem"));
        GameObject gm = Obj("GameManager");
        GameManager gameManager = Add<GameManager>(gm);
        InventoryManager inventory = Add<InventoryManager>(gm);
        UIManager ui = Add<UIManager>(gm);
        RequestManager requestManager = Add<RequestManager>(gm);
        Add<MetricsManager>(gm);
        TutorialSequenceManager tutorial = Add<TutorialSequenceManager>(gm);
        RequestListScript requestList = Add<RequestListScript>(gm);
        RecepiesScript recipes = Add<RecepiesScript>(gm);
        Add<AutoHideUI>(gm, new { fadeInTime = 1f });
        SoundSettings soundSettings = Add<SoundSettings>(gm);
        ShopManager shopManager = Add<ShopManager>(gm);
        BagScript bag = Add<BagScript>(gm);
        // The mixer control gets its four snapshots from GameAssets at creation, plus the
        // GameManager just added to the same object.
        BGMMixerControl mixerControl = Add<BGMMixerControl>(gm, new { originalSnapshot = a.original, area1Snapshot = a.area1, shopSnapshot = a.shop, pausedSnapshot = a.paused, gameManager });
        UsingRecepieDisplay recipeDisplay = Add<UsingRecepieDisplay>(gm, new { rs = recipes });
        // Two journals on the same object: the first is wired to the shop's panel and the second
        // to the bag's by the Journal calls further down.
        JournalScript shopJournal = Add<JournalScript>(gm);
        JournalScript bagJournal = Add<JournalScript>(gm);

        // Sounds: the SFX player on "SFXHolder", its three other players, and the music
        GameObject sfxHolder = Obj("SFXHolder");
        // The holder's own source is the plain SFX player; it is handed to SoundSettings, not to
        // SFXManager, which gets the three child players.
        AudioSource sfxPlayer = Add<AudioSource>(sfxHolder);
        AudioSource treePlayer = Add<AudioSource>(Obj("TreePlayer", sfxHolder));
        AudioSource growShrinkPlayer = Add<AudioSource>(Obj("GrowShrinkPlayer", sfxHolder));
        AudioSource pickUpPlayer = Add<AudioSource>(Obj("PickUpPlayer", sfxHolder));
        SFXManager sfx = Add<SFXManager>(sfxHolder, new { treePlayer, growShrinkPlayer, pickUpPlayer });
        // Every non-public instance field of SFXManager typed exactly AudioClip gets a placeholder
        // clip named after the field; public fields and AudioClip arrays are not matched, and
        // private fields of base classes are not returned.
        foreach (FieldInfo f in typeof(SFXManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(AudioClip)))
        {
            f.SetValue(sfx, new AudioClip(f.Name));
        }
        AudioSource bgm = Add<AudioSource>(Obj("BGM"), new { clip = new AudioClip("WonderlandTheme", 120), loop = true });

        // The player, the camera and the world
        GameObject player = Obj("Player", tag: "Player");
        ThirdPersonUserControl controller = Add<ThirdPersonUserControl>(player);
        Add<Animator>(player);
        PlayerInteractionManager interaction = Add<PlayerInteractionManager>(player);
        CandyEffects candyEffects = Add<CandyEffects>(player, new { sfxManagerScript = sfx, uiManagerScript = ui, inventoryManagerScript = inventory });
        Add<Rigidbody>(player);
        Add<SphereCollider>(player, new { radius = 0.5f });
        // Each raise of the GiveIngredient event hands the player ingredients[5], the Honey Comb.
        Add<GameEventListener>(player, new { gameEvent = a.gift, response = Response(() => interaction.GetIngredient(a.ingredients[5])) });
        GameObject camera = Obj("Main Camera", y: 5, z: -8);
        FreeCam cam = Add<FreeCam>(camera);
        Animator cameraAnimator = Add<Animator>(camera); // zooms in on a petted creature
        Add<GameEventListener>(camera, new { gameEvent = a.creaturePet, response = Response(() => cameraAnimator.SetBool("petZoom", true)) });

        GameObject tutorialArea = Obj("TutorialArea");
        Add<ExitingTutorialArea>(tutorialArea);
        // The trigger's radius of 15 matches the blockers' x offsets of 15 and -15; the blockers
        // go to the tutorial manager below.
        Add<SphereCollider>(tutorialArea, new { isTrigger = true, radius = 15f });
        GameObject[] blockers = { Obj("Blocker1", x: 15), Obj("Blocker2", x: -15) };
        // Seven placements of six ingredients: index 1, Lemon Drop, appears twice, so two objects
        // share that name.
        int[] placed = { 0, 1, 2, 3, 4, 5, 1 };
        for (int i = 0; i < placed.Length; i++)
        {
            // Lays them out three to a row: i % 3 picks the column and integer i / 3 the row, so i
            // = 4 (Fire Pepper) sits at x 8, z -5 and i = 6 (Lemon Drop) at x 4, z -10.
            GameObject ingredient = Obj(a.ingredients[placed[i]].ingredName, x: 4 + 4 * (i % 3), z: -5 * (i / 3), tag: "Ingredient");
            Add<IngredientScript>(ingredient, new { thisIngredient = a.ingredients[placed[i]] });
            Add<SphereCollider>(ingredient, new { isTrigger = true, radius = 1f });
        }
        GameObject ledge = Obj("Ledge", x: -6, tag: "Climable");
        // offsetDestination is given as a full position, (-6, 3, -3): three up and three along -z
        // from the ledge at x -6.
        Add<LedgeScript>(ledge, new { offsetDestination = new Vector3(-6, 3, -3) });
        Add<SphereCollider>(ledge, new { isTrigger = true, radius = 1f });
        GameObject shop = Obj("Shop", z: 10, tag: "Shop");
        // The shop is only a tagged trigger of radius 2, with no script of its own.
        Add<SphereCollider>(shop, new { isTrigger = true, radius = 2f });

        // The game UI
        GameObject gameUI = Obj("GameUI");
        GameObject hotbar = Obj("Hotbar", gameUI);
        // Each hotbar slot gets a one-element image array and text array, because UIManager takes
        // arrays per button; slot i is named Slot(i+1) with label slotKeys[i], so the fourth is
        // Slot4 showing Esc.
        Image[][] slotImages = new Image[4][];
        Text[][] slotTexts = new Text[4][];
        string[] slotKeys = { "1", "2", "B", "Esc" };
        for (int i = 0; i < 4; i++)
        {
            slotImages[i] = new[] { Img("Slot" + (i + 1), hotbar, new Sprite("SlotSprite" + (i + 1))) };
            slotTexts[i] = new[] { Txt("Slot" + (i + 1) + "Key", hotbar, slotKeys[i]) };
        }
        // Two count texts, handed to UIManager as inventoryTexts.
        Text[] dessertCounts = { Txt("Dessert1Count", hotbar), Txt("Dessert2Count", hotbar) };
        Image resetImage = Img("ResetSlot", hotbar, new Sprite("ResetSprite"));
        Text resetText = Txt("ResetSlotKey", hotbar, "R");
        Image crosshair = Img("Crosshair", gameUI, new Sprite("CrosshairSprite"));
        Text interactPrompt = Txt("InteractPrompt", gameUI);
        Text pickedUp = Txt("PickedUpText", gameUI);
        GameObject openShopPrompt = Txt("OpenShopPrompt", gameUI, "'E' to Open Shop", false).gameObject;
        // The not-enough message starts hidden; its box, text and image all go to
        // PlayerInteractionManager below.
        GameObject notEnough = Obj("NotEnoughMessage", gameUI, active: false);
        Text notEnoughText = Txt("NotEnoughText", notEnough, "I don't have enough desserts for that!");
        Image notEnoughImage = Img("NotEnoughImage", notEnough);

        GameObject introduction = Obj("Introduction", active: false);
        Txt("IntroductionText", introduction, "Welcome to Wonderland! Gather ingredients, bake desserts and help its creatures. Press 'E' to begin.");
        GameObject allControls = Obj("AllControls", active: false);
        Txt("AllControlsText", allControls, "WASD move, E interact, B bag, 1 shrink, 2 grow, R normal size, Esc menu, Return next tip, Tab skip tutorial, F7 no tutorial, F9 trailer mode, H hide UI, F5 reset");
        // These buttons call GameManager directly; the controls panel is opened from the quit menu
        // and closed from its own button.
        Btn("CloseControlsButton", allControls, () => gameManager.OpenCloseAllControls(false));
        GameObject quitMenu = Obj("QuitMenu", active: false);
        Btn("QuitToMenuButton", quitMenu, gameManager.QuitToMenu);
        Btn("ShowControlsButton", quitMenu, () => gameManager.OpenCloseAllControls(true));
        Btn("EmergencyReturnButton", quitMenu, gameManager.EmergencyReturn);
        Slider musicSlider = Add<Slider>(Obj("MusicSlider", quitMenu), new { value = 0.8f });
        Slider soundSlider = Add<Slider>(Obj("SoundSlider", quitMenu), new { value = 0.8f });
        Toggle autoHideToggle = Add<Toggle>(Obj("AutoHideToggle", quitMenu));
        // The listeners drop the new value and call parameterless methods; SoundSettings is handed
        // these same slider and toggle objects below.
        musicSlider.onValueChanged.AddListener(v => soundSettings.ChangeBGMVolume());
        soundSlider.onValueChanged.AddListener(v => soundSettings.ChangeSFXVolume());
        autoHideToggle.onValueChanged.AddListener(v => soundSettings.ChangeAutoHide());

        // The new-item card, over the game or the shop
        GameObject shopUI = Obj("ShopUI", active: false);
        GameObject newItemUI = Obj("NewItemUI", active: false);
        // The card gets its own background Image added on itself, the shop tint (1, 0.9, 0.8) and
        // white as the original colour; the same card is also handed to GameManager, the
        // inventory, interaction and recipe scripts.
        Add<NewItemUISetter>(newItemUI, new
        {
            itemSpriteImage = Img("NewItemImage", newItemUI), itemNameText = Txt("NewItemName", newItemUI), itemDescriptionText = Txt("NewItemDescription", newItemUI),
            itemTypeText = Txt("NewItemType", newItemUI), itemFlavorsText = Txt("NewItemFlavors", newItemUI), newItemUI, newItemBG = Add<Image>(newItemUI),
            shopUI, newItemUIColorForShopMenu = new Color(1, 0.9f, 0.8f), originalUIColor = Color.white
        });

        // The shop: inventory, recipes, requests and journal tabs
        Image shopBackground = Img("ShopBackground", shopUI, new Sprite("ShopBG"));
        Btn("ShopInventoryTab", shopUI, shopManager.OpenInventory);
        Btn("ShopRecipesTab", shopUI, shopManager.OpenRecepies);
        Btn("ShopRequestsTab", shopUI, shopManager.OpenRequests);
        Btn("ShopJournalTab", shopUI, shopManager.OpenJournal);
        GameObject shopInventory = Obj("ShopInventory", shopUI);
        // Six ingredient lines and three dessert lines, named ShopIngredient1 to 6 and
        // ShopDessert1 to 3, one per entry in the current asset tables.
        Text[] shopIngredientTexts = Texts("ShopIngredient", shopInventory, 6);
        Text[] shopDessertTexts = Texts("ShopDessert", shopInventory, 3);

        GameObject recipesUI = Obj("Recipes", shopUI, active: false);
        for (int i = 0; i < a.ingredients.Length; i++)
        {
            IngredientSO ingredient = a.ingredients[i];
            // Button names drop spaces, so Sugar Berry becomes AddSugarBerry.
            Button add = Btn("Add" + ingredient.ingredName.Replace(" ", ""), recipesUI);
            AddIngredientButton adder = Add<AddIngredientButton>(add.gameObject, new { whatToAdd = ingredient, rs = recipes, recepieAmountText = Txt("Amount", add.gameObject) });
            // addThing is added before the Raise, so, with listeners run in the order added, the
            // event fires after the ingredient is added; every add button's listener then
            // refreshes its own amount text through updateAmount.
            add.onClick.AddListener(adder.addThing);
            add.onClick.AddListener(a.updateForIngredients.Raise);
            Add<GameEventListener>(add.gameObject, new { gameEvent = a.updateForIngredients, response = Response(adder.updateAmount) });
        }
        Button[] recipeSlots = new Button[5];
        for (int i = 0; i < 5; i++)
        {
            // Copying i is needed because a for loop shares one variable across iterations;
            // without it every slot would remove index 5.
            int slot = i;
            // Each slot click removes that slot's ingredient, then raises updateForIngredients so
            // the add buttons' amounts refresh.
            recipeSlots[i] = Btn("RecipeSlot" + (i + 1), recipesUI, () => recipes.RemoveIngredient(slot), a.updateForIngredients.Raise);
            // This hidden image has to stay the button's first child: the Set below fetches it
            // with GetChild(0) for UsingRecepieDisplay.
            Img("RecipeSlot" + (i + 1) + "Ingredient", recipeSlots[i].gameObject).gameObject.SetActive(false);
        }
        Button makeButton = Btn("MakeButton", recipesUI, recipes.MakeDessert);
        GameObject result = Obj("Result", recipesUI, active: false);
        Button resultButton = Btn("ResultButton", result, () => recipes.PutResultInBag(false));
        RecepieResultDisplay resultDisplay = Add<RecepieResultDisplay>(result, new { ResultNames = Txt("ResultName", result), ResultImage = Img("ResultImage", result) });
        GameObject sparkle = Obj("Sparkle", recipesUI);
        Add<Animator>(sparkle);
        Set(recipes, new
        {
            requestUI = recipesUI, makeButton, IngredientButtons = recipeSlots, ResultButton = resultButton, resultGO = result, ingredientSOs = a.ingredients, newItemUI,
            recepieDisplay = recipeDisplay, resultDisplay, sparkleEffectGO = sparkle
        });
        Set(recipeDisplay, new { ingredientImages = recipeSlots.Select(s => s.transform.GetChild(0).GetComponent<Image>()).ToArray() });

        // Requests: the available list and details, the taken list and details, and the reward
        GameObject requestsUI = Obj("Requests", shopUI, active: false);
        Btn("AvailableTab", requestsUI, requestList.OpenAvailableList);
        Btn("TakenTab", requestsUI, requestList.OpenTakenList);
        GameObject availableUI = Obj("AvailableList", requestsUI, active: false);
        Button[] availableButtons = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            // index copies i for the same reason as in the recipe slots.
            availableButtons[i] = Btn("Available" + (i + 1), availableUI, () => requestList.OpenDetailsinAvailable(index));
            Txt("From", availableButtons[i].gameObject);
            Img("Icon", Obj("IconFrame", availableButtons[i].gameObject));
        }
        GameObject availableDetailsUI = Obj("AvailableDetails", availableUI, active: false);
        // Details builds title, text, reward, from, icon and two dessert lines under the panel;
        // the Set call below reads its fields.
        Details available = new Details("Available", availableDetailsUI);
        Btn("TakeButton", availableDetailsUI, requestList.TakeRequest);
        GameObject takenUI = Obj("TakenList", requestsUI, active: false);
        // OpenDetails is passed as an Action<int> and receives the slot's index, 0 to 2.
        Button[] takenButtons = Slots("Taken", takenUI, requestList.OpenDetails);
        GameObject detailsUI = Obj("TakenDetails", requestsUI, active: false);
        Details taken = new Details("Taken", detailsUI);
        Button deliverButton = Btn("DeliverButton", detailsUI, requestList.RequestInteract);
        Btn("CloseDetailsButton", detailsUI, requestList.CloseDetails);
        GameObject requestNotEnough = Obj("NotEnoughDesserts", detailsUI, active: false);
        GameObject reward = Obj("Reward", requestsUI, active: false);
        Text rewardBy = Txt("RewardBy", reward);
        Btn("CloseRewardButton", reward, requestList.HideResponse);

        // The bag: inventory, taken requests and journal tabs
        GameObject bagUI = Obj("BagUI", active: false);
        Image bagBackground = Img("BagBackground", bagUI, new Sprite("BagBG"));
        Btn("BagInventoryTab", bagUI, bag.SwitchToInventory);
        Btn("BagRequestsTab", bagUI, bag.SwitchToRequests);
        Btn("BagJournalTab", bagUI, bag.SwitchToJournal);
        Btn("BagCloseButton", bagUI, bag.CloseBagButton);
        GameObject bagInventory = Obj("BagInventory", bagUI);
        Text[] bagIngredientTexts = Texts("BagIngredient", bagInventory, 6);
        Text[] bagDessertTexts = Texts("BagDessert", bagInventory, 3);
        GameObject bagRequests = Obj("BagRequests", bagUI, active: false);
        GameObject bagTakenUI = Obj("BagTakenList", bagRequests);
        // The bag has its own three taken slots and details panel, opened and closed through the
        // request list script's bag variants.
        Button[] bagTakenButtons = Slots("BagTaken", bagTakenUI, requestList.OpenDetailsFromBag);
        GameObject bagDetailsUI = Obj("BagDetails", bagRequests, active: false);
        Details bagDetails = new Details("BagTaken", bagDetailsUI);
        Btn("BagCloseDetailsButton", bagDetailsUI, requestList.CloseDetailsFromBag);

        Sprite clear = new Sprite("Clear");
        // Several widgets are created inside this initialiser, in its written order:
        // AvailableEmptyText, both icon rows, the not-enough text and image, RewardText with a
        // TextMeshProUGUI, and TakenEmptyText. bagTakenCustomerFromWhos takes the first Text found
        // under each bag slot, which is expected to be the From label made in Slots.
        Set(requestList, new
        {
            requestUI = requestsUI, availableRequestUI = availableUI, availableRequestDetailsUI = availableDetailsUI, takenRequestUI = takenUI, detailsUI,
            requestsTexts = takenButtons, AvailableRequestButton = availableButtons,
            availableRequestDetailText = available.text, availableCustomerIcon = available.icon, requestedDessertsImages = available.desserts, requestedDessertsAmounts = available.amounts,
            fromPersonText = available.from, requestTitle = available.title, rewardTitleText = available.reward, availableEmptyText = Txt("AvailableEmptyText", availableUI, "No requests right now."),
            takenCustomerIcons = Icons("Taken", takenButtons),
            notEnoughMessage = requestNotEnough, notEnoughText = Txt("NotEnoughDessertsText", requestNotEnough, "Not enough desserts to deliver!"), notEnoughImage = Img("NotEnoughDessertsImage", requestNotEnough),
            waitTime = 1f, fadeOutTime = 1f,
            takenRequestDetailText = taken.text, takenCustomerIcon = taken.icon, takenRequestedDessertsImages = taken.desserts, takenRequestedDessertsAmounts = taken.amounts,
            takenFromPersonText = taken.from, takenRequestTitle = taken.title, takenRewardTitleText = taken.reward,
            emptyBoxSprite = new Sprite("EmptyBox"), regularBoxSprite = new Sprite("RegularBox"), deliverButton,
            bagTakenRequestsGO = bagTakenUI, bagDetailsUI, bagRequestsTexts = bagTakenButtons, bagTakenCustomerIcons = Icons("BagTaken", bagTakenButtons),
            bagTakenCustomerFromWhos = bagTakenButtons.Select(b => b.GetComponentInChildren<Text>()).ToArray(),
            bagTakenRequestDetailText = bagDetails.text, bagTakenCustomerIcon = bagDetails.icon, bagTakenRequestedDessertsImages = bagDetails.desserts,
            bagTakenRequestedDessertsAmounts = bagDetails.amounts, bagTakenFromPersonText = bagDetails.from, bagTakenRequestTitle = bagDetails.title, bagTakenRewardTitleText = bagDetails.reward,
            emptyText = Txt("TakenEmptyText", takenUI, "I haven't taken any requests."),
            clearImage = clear, rewardText = Add<TextMeshProUGUI>(Obj("RewardText", reward)), rewardByText = rewardBy, rewardGO = reward, sound = sfx
        });

        // Each journal builds its own hidden panel under its screen; originalImage is read from
        // the background now, so it is ShopBG for the shop journal and BagBG for the bag's.
        Journal(shopJournal, "Shop", shopUI, shopBackground, a);
        Journal(bagJournal, "Bag", bagUI, bagBackground, a);

        // The tutorial: the world tutorial's steps, the last one sending the player to the shop, and the shop's
        GameObject tutorialUI = Obj("TutorialUI");
        // The world tutorial has three steps and the shop tutorial two; each step is a text object
        // under TutorialUI made by Step.
        TutorialSequenceManager.Tutorial world = new TutorialSequenceManager.Tutorial
        {
            steps = new[] { Step("TutorialStep1", tutorialUI, "Walk with WASD."), Step("TutorialStep2", tutorialUI, "Press 'E' near an ingredient to pick it up."), Step("TutorialStep3", tutorialUI, "Now go to the shop!") }
        };
        TutorialSequenceManager.Tutorial workshop = new TutorialSequenceManager.Tutorial
        {
            steps = new[] { Step("ShopTutorialStep1", tutorialUI, "Welcome to your shop! Bake desserts in Recipes."), Step("ShopTutorialStep2", tutorialUI, "Take requests and deliver desserts in Requests.") }
        };
        GameObject warning = Step("TutorialWarning", tutorialUI, "Finish the tutorial before opening the shop!");
        // The blockers from the tutorial area are handed over here, and nextStepKey is Return,
        // matching the controls text.
        Set(tutorial, new { tutorials = new[] { world, workshop }, tutorialUI, warningMessage = warning, blockers, nextStepKey = KeyCode.Return });

        // Hidden panel, handed to the flying fish's ride as fadeToBlack.
        GameObject fadePanel = Obj("FadePanel", active: false);
        Img("FadeImage", fadePanel, new Sprite("FadeSprite"));

        // Creatures: a pettable little one with its home, one fed to grow, a ridable flying fish and a bird
        GameObject bunny = Obj("Bunny", x: 25, tag: "Creature");
        Add<ParticleSystem>(bunny);
        Add<Rigidbody>(bunny);
        Pettable(bunny, interaction, sfx, a);
        // The bunny's home sits at its own spawn point with a range of 3; the bird below follows
        // the same pattern.
        Add<LittleCreatureBehavior>(bunny, new { home = Obj("BunnyHome", x: 25), homeRange = 3f });
        GameObject caterpillar = Obj("Caterpillar", z: -25, tag: "Creature");
        Add<ParticleSystem>(caterpillar);
        PettableThing caterpillarPet = Pettable(caterpillar, interaction, sfx, a);
        Set(caterpillarPet, new { interactionRange = 5f }); // petted once it has grown
        // Starts disabled; the feeding component below holds it as next.
        caterpillarPet.enabled = false;
        // Feeding consumes desserts[2], the Salty Crunch that the first request also asks for.
        Add<FeedableThingLargify>(caterpillar, new { pm = interaction, interactAction = "Feed", sfxManagerScript = sfx, consumedItem = a.desserts[2], next = caterpillarPet });
        GameObject fish = Obj("FlyingFish", x: -25, z: 5, tag: "Creature");
        // transportTo is RideDestination at x -60, and fadeToBlack is the hidden fade panel.
        Add<Ridable>(fish, new { pm = interaction, interactAction = "Ride", transportTo = Obj("RideDestination", x: -60).transform, fadeToBlack = fadePanel, sfxManager = sfx });
        Add<Rigidbody>(fish);
        // The first node sits on the fish's start point and the second 10 units along -z; only the
        // second carries a NodeWait, of 2.
        GameObject[] nodes = { Obj("FishNode1", x: -25, z: 5), Obj("FishNode2", x: -25, z: -5) };
        Add<NodeWait>(nodes[1], new { waitTime = 2f });
        Add<FlyingCreatureBehaviorPath>(fish, new { pathNodes = nodes });
        GameObject bird = Obj("Bird", y: 8, z: 25, tag: "Creature");
        Add<Rigidbody>(bird);
        Add<FlyingCreatureBehavior>(bird, new { home = Obj("BirdHome", y: 8, z: 25), homeRange = 3f });

        // What the managers are handed in the scene
        Set(gameManager, new
        {
            quitKey = KeyCode.Escape, interactKey = KeyCode.E, resetValuesKey = KeyCode.F5, skipTutorialKey = KeyCode.Tab, completelyDisableTutorialKey = KeyCode.F7,
            trailerModeKey = KeyCode.F9, uiDisableKey = KeyCode.H, openCloseBagKey = KeyCode.B, dessert0Key = KeyCode.Alpha1, dessert1Key = KeyCode.Alpha2, sizeResetKey = KeyCode.R,
            characterController = controller, treeStatesList = a.trees, introductionGO = introduction, allControlsGO = allControls, player, bgmMixerControl = mixerControl,
            sfxManagerScript = sfx, shopManagerScript = shopManager, bagScript = bag, candyEffectsScript = candyEffects, playerInteractionManager = interaction, gameUI, shopUI, bagUI, cam,
            openShopPrompt, blockingTrailerUI = new[] { hotbar, crosshair.gameObject }, tutorialEnabled = true, newItemUI, quitMenu
        });
        Set(inventory, new { ingredientsList = a.ingredientsList, candiesList = a.candiesList, sfxManagerScript = sfx, newItemUI });
        // The jagged slot arrays are unpacked here, one pair per hotbar slot, with the reset
        // slot's image and text wrapped in one-element arrays.
        Set(ui, new
        {
            inventoryTexts = dessertCounts, buttonImages1 = slotImages[0], buttonTexts1 = slotTexts[0], buttonImages2 = slotImages[1], buttonTexts2 = slotTexts[1],
            buttonImages3 = slotImages[2], buttonTexts3 = slotTexts[2], buttonImages4 = slotImages[3], buttonTexts4 = slotTexts[3], resetButtonTexts = new[] { resetText },
            resetButtonImages = new[] { resetImage }, pickUpWaitSeconds = 1f, messageFadeOutTime = 1f, playerInteractionsScript = interaction, inventoryManagerScript = inventory,
            candyEffectsScript = candyEffects, interactPrompt
        });
        Set(interaction, new
        {
            notEnoughMessage = notEnough, notEnoughText, notEnoughImage, waitTime = 1f, fadeOutTime = 1f, interactPromptUI = interactPrompt.gameObject, pickedUpItemUI = pickedUp.gameObject,
            newItemUI, sfxManagerScript = sfx, uiManagerScript = ui, inventoryManagerScript = inventory, player
        });
        // requestsList is the shared RequestList asset; rls is the scene's RequestListScript.
        Set(requestManager, new { requestsList = a.requestList, sfxManagerScript = sfx, rls = requestList });
        // SoundSettings gets the mixer and the GameSettings object from GameAssets, the same
        // settings object the menu scene's script is given.
        Set(soundSettings, new
        {
            bgmSlider = musicSlider, sfxSlider = soundSlider, autoHideUIToggle = autoHideToggle, bgmMixer = a.mixer, bgmPlayer = bgm, sfxPlayer, treePlayer, growShrinkPlayer, pickUpPlayer,
            sfxTestingSound = new AudioClip("SoundTest"), gameSettingsScript = a.settings
        });
        Set(shopManager, new
        {
            Shop = shopUI, gameUI, cam, bgmMixerControl = mixerControl, bag, RL = requestList, res = recipes, js = shopJournal,
            updateForIngredients = a.updateForIngredients, characterController = controller, sfxManagerScript = sfx
        });
        // The bag script is given the shop's inventory texts as well as its own, and the bag
        // journal.
        Set(bag, new
        {
            bagUI, bagInventoryUI = bagInventory, bagRequestsUI = bagRequests, bagCandiesTexts = bagDessertTexts, bagIngredientsTexts = bagIngredientTexts, shopInventoryUI = shopInventory,
            shopCandiesTexts = shopDessertTexts, shopIngredientsTexts = shopIngredientTexts, sfxManagerScript = sfx, cam, gameUI, journalScript = bagJournal
        });
    }

    // A request's details: title, text, reward, customer and the desserts asked for
    private class Details
    {
        public readonly Text title, text, reward, from;
        public readonly Image icon;
        public readonly Image[] desserts;
        public readonly Text[] amounts;

        public Details(string prefix, GameObject parent)
        {
            title = Txt(prefix + "Title", parent);
            text = Txt(prefix + "Text", parent);
            reward = Txt(prefix + "RewardTitle", parent);
            from = Txt(prefix + "From", parent);
            icon = Img(prefix + "CustomerIcon", parent);
            desserts = new[] { Img(prefix + "Dessert1", parent), Img(prefix + "Dessert2", parent) };
            amounts = new[] { Txt(prefix + "Amount1", parent), Txt(prefix + "Amount2", parent) };
        }
    }

    /// <summary>
    /// Names run from prefix1 to prefix plus count, e.g. count 3 gives ShopDessert1 to
    /// ShopDessert3; a count of 0 gives an empty array.
    /// </summary>
    private static Text[] Texts(string prefix, GameObject parent, int count)
    {
        return Enumerable.Range(1, count).Select(i => Txt(prefix + i, parent)).ToArray();
    }

    // Three request slots, each with its customer's name and icon
    private static Button[] Slots(string prefix, GameObject parent, System.Action<int> open)
    {
        // Each slot's lambda captures the Select parameter i, which is fresh per call, so no copy
        // is needed; ToArray builds the buttons once, since an unconsumed Select would make new
        // ones on every enumeration.
        return Enumerable.Range(0, 3).Select(i =>
        {
            Button slot = Btn(prefix + (i + 1), parent, () => open(i));
            Txt(prefix + (i + 1) + "From", slot.gameObject);
            return slot;
        }).ToArray();
    }

    private static Image[] Icons(string prefix, Button[] slots)
    {
        // Icons are parented to each slot's parent rather than to the button, and named
        // prefix1Icon to prefix3Icon.
        return slots.Select((s, i) => Img(prefix + (i + 1) + "Icon", s.transform.parent.gameObject)).ToArray();
    }

    private static GameObject Step(string name, GameObject parent, string text)
    {
        // Returns the text's GameObject so the tutorial holds its steps and warning as objects.
        return Txt(name, parent, text, false).gameObject;
    }

    /// <summary>
    /// Six notes, each with its own index copy, name text and icon, plus three flavour lines;
    /// background is the screen's image passed in.
    /// </summary>
    private static void Journal(JournalScript journal, string prefix, GameObject parent, Image background, GameAssets a)
    {
        GameObject panel = Obj(prefix + "Journal", parent, active: false);
        Btn(prefix + "JournalIngredientsTab", panel, journal.OpenIngredients);
        Btn(prefix + "JournalDessertsTab", panel, journal.OpenCakes);
        Btn(prefix + "JournalRequestsTab", panel, journal.OpenRequest);
        Button[] notes = new Button[6];
        for (int i = 0; i < notes.Length; i++)
        {
            int note = i;
            notes[i] = Btn(prefix + "Note" + (i + 1), panel, () => journal.ShowNotes(note));
            Txt(prefix + "Note" + (i + 1) + "Name", notes[i].gameObject);
        }
        Set(journal, new
        {
            journal = panel, il = a.ingredientsList, rl = a.requestList, cl = a.candiesList, nButtons = notes,
            noteIcons = notes.Select((n, i) => Img(prefix + "Note" + (i + 1) + "Icon", n.gameObject)).ToArray(),
            noteText = Txt(prefix + "NoteText", panel), noteTitle = Txt(prefix + "NoteTitle", panel), thing = Img(prefix + "NotePicture", panel),
            flav = Texts(prefix + "NoteFlavor", panel, 3), textThatSaysFlavor = Txt(prefix + "FlavorLabel", panel, "Flavors:"), background,
            journalBG = new Sprite("JournalBG"), tab1 = new Sprite("JournalTab1"), tab2 = new Sprite("JournalTab2"), tab3 = new Sprite("JournalTab3"),
            emptyText = Txt(prefix + "JournalEmpty", panel), originalImage = background.sprite
        });
    }

    // Petting always raises OnCreaturePet(Camera), and at the give chance the gift of an ingredient
    private static PettableThing Pettable(GameObject creature, PlayerInteractionManager pm, SFXManager sfx, GameAssets a)
    {
        // Both events are marked reusable, and the bunny and the caterpillar are handed the same
        // two events.
        return Add<PettableThing>(creature, new { pm, interactAction = "Pet", sfxManagerScript = sfx, iEvent = new[] { a.creaturePet, a.gift }, eventOneUse = new[] { false, false } });
    }
}
