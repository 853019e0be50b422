/*
 * Builds every shared asset of one game session and starts a session. GameAssets makes placeholder
 * ingredients, desserts, customers, requests, events, tree states and mixer snapshots in a fixed
 * order, because desserts point at ingredients and the first request points at the second.
 * Game.New clears the host, seeds Random and resets two static flags. It then makes one GameAssets
 * and registers the menu and game scene builders, which both read Game.Assets, before loading the
 * chosen scene.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityStandIn;
using static SceneBuilder;

// The game's assets, made once and kept across scene loads as Unity keeps ScriptableObjects, with small
// placeholder data; art and sounds are blank named placeholders
public class GameAssets
{
    public readonly GameSettings settings = Asset<GameSettings>("GameSettings");
    public readonly IngredientSO[] ingredients;
    public readonly CandySO[] desserts;
    public readonly IngredientsList ingredientsList;
    public readonly CandiesList candiesList;
    /// <summary>
    /// Both requests exist, empty, from field initialisation before the constructor body runs, so
    /// the first request's unlocks can point at the second before the second's own data is set.
    /// </summary>
    public readonly RequestsSO[] requests = { Asset<RequestsSO>("Request0"), Asset<RequestsSO>("Request1") };
    public readonly RequestList requestList;
    public readonly GameEvent updateForIngredients = Asset<GameEvent>("updateForIngredients");
    public readonly GameEvent creaturePet = Asset<GameEvent>("OnCreaturePet(Camera)");
    public readonly GameEvent gift = Asset<GameEvent>("GiveIngredient");
    public readonly TreeStatesList trees = Asset<TreeStatesList>("TreeStates", new { items = new[] { Asset<TreeState>("Tree1"), Asset<TreeState>("Tree2") } });
    public readonly AudioMixer mixer = new AudioMixer("BGMMixer");
    public readonly AudioMixerSnapshot original, area1, shop, paused;

    public GameAssets()
    {
        // Ingredients come first because the dessert table below reads them by position; each
        // index argument equals the array position, e.g. Honey Comb is both index 5 and
        // ingredients[5].
        ingredients = new[]
        {
            Ingredient(0, "Sugar Berry", "A berry that grows sugar on its skin.", Flavor.Sweet),
            Ingredient(1, "Lemon Drop", "A lemon that fell from a sour cloud.", Flavor.Sour),
            Ingredient(2, "Cocoa Bean", "Bitter, with a sweet heart.", Flavor.Bitter, Flavor.Sweet),
            Ingredient(3, "Sea Salt Flake", "Blown in from the sea of tears.", Flavor.Salty),
            Ingredient(4, "Fire Pepper", "Best held by the stem.", Flavor.Spicy),
            Ingredient(5, "Honey Comb", "Left behind by the bread-and-butterflies.", Flavor.Sweet)
        };
        // Salty Crunch, for instance, gets Sea Salt Flake and Cocoa Bean as its main ingredients
        // and candyIndex 2.
        desserts = new[]
        {
            Dessert(0, "Shrinking Tart", "Eat me, and you'll grow small.", Flavor.Sour, ingredients[1], ingredients[0]),
            Dessert(1, "Growing Cake", "Eat me, and you'll grow tall.", Flavor.Sweet, ingredients[0], ingredients[5]),
            Dessert(2, "Salty Crunch", "A snack the creatures love.", Flavor.Salty, ingredients[3], ingredients[2])
        };
        ingredientsList = Asset<IngredientsList>("IngredientsList", new { items = ingredients });
        candiesList = Asset<CandiesList>("CandiesList", new { items = desserts });

        CustomerSO hatter = Asset<CustomerSO>("Hatter", new { customerName = "Mad Hatter", icon = new Sprite("HatterIcon") });
        CustomerSO hare = Asset<CustomerSO>("Hare", new { customerName = "March Hare", icon = new Sprite("HareIcon") });
        Set(requests[0], new
        {
            requestTitle = "A Crunchy Favour", requestText = "Bring me a Salty Crunch for my tea.", reward = "The Hatter's Hat", requestGiver = hatter,
            finishInfo = "Splendid! Now my tea is salty. Come back for more?", requestedItem = new[] { desserts[2] }, requestedAmount = new[] { 1 }, unlocks = new[] { requests[1] }
        });
        Set(requests[1], new
        {
            requestTitle = "A Very Merry Unbirthday", requestText = "Two Growing Cakes for the party!", reward = "Unbirthday Song", requestGiver = hare,
            finishInfo = "Hooray! Happy unbirthday to you!", requestedItem = new[] { desserts[1] }, requestedAmount = new[] { 2 }, unlocks = new RequestsSO[0]
        });
        requestList = Asset<RequestList>("RequestList", new { initialRequest = requests[0] });
        // Called only after both requests have their data, so whatever it reads from the initial
        // request is already filled in.
        requestList.InsertInitialRequest();

        original = new AudioMixerSnapshot(mixer, "Original");
        area1 = new AudioMixerSnapshot(mixer, "Area1");
        shop = new AudioMixerSnapshot(mixer, "Shop");
        paused = new AudioMixerSnapshot(mixer, "Paused");
    }

    /// <summary>
    /// The asset is named after the display name and its sprite after the name plus "Sprite", so
    /// Cocoa Bean gets "Cocoa BeanSprite"; every ingredient gets a respawn time of 2, and Cocoa
    /// Bean carries two flavours.
    /// </summary>
    private static IngredientSO Ingredient(int index, string name, string description, params Flavor[] flav)
    {
        return Asset<IngredientSO>(name, new { ingredName = name, description, flav, ingredIndex = index, respawnTime = 2f, ingredSprite = new Sprite(name + "Sprite") });
    }

    /// <summary>
    /// Same naming as Ingredient; the trailing ingredients become mainIngredient in the order
    /// passed.
    /// </summary>
    private static CandySO Dessert(int index, string name, string description, Flavor flavorType, params IngredientSO[] mainIngredient)
    {
        return Asset<CandySO>(name, new { candyName = name, description, flavorType, mainIngredient, candyIndex = index, dessertSprite = new Sprite(name + "Sprite") });
    }
}

public static class Game
{
    public static GameAssets Assets { get; private set; }

    // A fresh game: new assets, the menu (0) and game (1) scenes registered, that scene loaded and its first frame run
    public static void New(int scene = 0, int seed = 1)
    {
        Host.Reset();
        // Seeding UnityEngine.Random with the same seed makes its sequence repeat between games
        // started with that seed.
        Random.InitState(seed);
        // the statics a new process starts with
        PlayerInteractionManager.currentlyInEvent = false;
        PlayerInteractionManager.enteredInteractionRange = false;
        Assets = new GameAssets();
        // The builders read Game.Assets when a scene is loaded, not when registered, so they use
        // the assets of the latest New, and the menu and game scenes get the same GameSettings
        // object.
        Host.RegisterScene(0, () => MenuScene.Build(Assets));
        Host.RegisterScene(1, () => GameScene.Build(Assets));
        Host.LoadScene(scene);
        Host.Frame();
    }
}
