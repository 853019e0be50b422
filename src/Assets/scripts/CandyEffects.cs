using UnityEngine;

//The desserts that shrink or grow the player
public class CandyEffects : MonoBehaviour
{
    public string currentEffect = ""; // "", "shrink" or "grow"
    public int currentSizeTier = 1; // 0 small, 1 normal, 2 large

    [SerializeField] private float smallerScale = 0.5f;
    [SerializeField] private float largerScale = 2f;
    [SerializeField] private SFXManager sfxManagerScript;
    [SerializeField] private UIManager uiManagerScript;
    [SerializeField] private InventoryManager inventoryManagerScript;

    private Vector3 normalScale;
    private MetricsManager metric;

    void Start()
    {
        normalScale = transform.localScale;
        metric = GameObject.Find("GameManager").GetComponent<MetricsManager>();
    }

    public void MakeSmaller(int candyIndex)
    {
        UseDessert(candyIndex, smallerScale, "shrink", 0, "useDessert1");
    }

    public void MakeLarger(int candyIndex)
    {
        UseDessert(candyIndex, largerScale, "grow", 2, "useDessert2");
    }

    //Uses one of the dessert from the bag, if there is one, to change the player's size
    private void UseDessert(int candyIndex, float scale, string effect, int sizeTier, string sound)
    {
        CandySO dessert = inventoryManagerScript.GetCandiesList().Get(candyIndex);
        if (dessert.getNumInBag() < 1)
        {
            return;
        }

        dessert.addToNumInBag(-1);
        transform.localScale = normalScale * scale;
        currentEffect = effect;
        currentSizeTier = sizeTier;
        sfxManagerScript.PlaySoundEffect(sound);
        metric.AddToDessertsUsed(1);
        uiManagerScript.UpdateEffectsButtons();
    }

    //Back to normal size
    public void ResetState()
    {
        if (currentEffect == "")
        {
            return;
        }

        transform.localScale = normalScale;
        sfxManagerScript.PlaySoundEffect(currentEffect == "shrink" ? "grow" : "shrink");
        currentEffect = "";
        currentSizeTier = 1;
        uiManagerScript.UpdateEffectsButtons();
    }

    //How many of the two size changing desserts have been discovered
    public int GetMax()
    {
        int max = 0;
        for (int i = 0; i < 2; i++)
        {
            if (inventoryManagerScript.GetCandiesList().Get(i).isDiscovered)
            {
                max++;
            }
        }
        return max;
    }
}
