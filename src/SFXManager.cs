/*
 * Plays named sound effects. PlaySoundEffect maps a string key to one of the serialized clips and
 * one of four AudioSources. Sounds on different sources can overlap, while a new sound on the same
 * source replaces whatever it was playing. Several keys randomize the pitch so repeated sounds
 * vary, and unknown keys only log an error.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour
{
    [SerializeField]
    private AudioClip addIngredientSFX, makeDessertSFX, useDessertSFX, pickUpIngredientSFX, takeRequestSFX,
        finishRequestSFX, openShopSFX, closeShopSFX, openBagSFX, closeBagSFX, flipPageSFX, switchTabSFX, writeSFX, treeGrowSFX, uiClickSFX, quietUIClickSFX,
        feedCreatureSFX, petCreatureSFX, recieveSFX, growSFX, shrinkSFX, flyingFishMountSFX, flyingFishDismountSFX;

    /// <summary>
    /// The general source is fetched from this GameObject in Start, so PlaySoundEffect needs Start
    /// to have run first.
    /// </summary>
    private AudioSource sfxPlayer;
    [SerializeField]private AudioSource treePlayer, growShrinkPlayer, pickUpPlayer;
    
    void Start()
    {
        sfxPlayer = this.GetComponent<AudioSource>();
    }

    public void PlaySoundEffect(string whichSound)
    {
        // Resets the pitch of the general source on each call so a random or fixed pitch from an
        // earlier key does not carry over. pickUpPlayer is not reset here and keeps its last
        // random pitch until the next pickup sets a new one.
        sfxPlayer.pitch = 1;
        switch(whichSound)
        {
            case "addIngredient":
                sfxPlayer.clip = addIngredientSFX;
                sfxPlayer.Play();
                break;
            // Tree growth has its own source, so other effects do not cut it off.
            case "growTree":
                treePlayer.clip = treeGrowSFX;
                treePlayer.Play();
                break;
            case "makeDessert":
                sfxPlayer.clip = makeDessertSFX;
                sfxPlayer.Play();
                break;
            case "useDessert":
                sfxPlayer.clip = useDessertSFX;
                sfxPlayer.Play();
                break;
            case "write":
                // Float Random.Range includes both ends, so writing sounds play anywhere from 0.85
                // to 1.3 times normal pitch.
                sfxPlayer.pitch = UnityEngine.Random.Range(0.85f, 1.3f);
                sfxPlayer.clip = writeSFX;
                sfxPlayer.Play();
                break;
            // Plays the dessert sound lower, at 0.8, together with the shrink clip on the
            // grow/shrink source; useDessert2 pairs a higher 1.2 pitch with the grow clip.
            case "useDessert1":
                sfxPlayer.pitch = 0.8f;
                sfxPlayer.clip = useDessertSFX;
                sfxPlayer.Play();
                growShrinkPlayer.clip = shrinkSFX;
                growShrinkPlayer.Play();
                break;
            case "useDessert2":
                sfxPlayer.pitch = 1.2f;
                sfxPlayer.clip = useDessertSFX;
                sfxPlayer.Play();
                growShrinkPlayer.clip = growSFX;
                growShrinkPlayer.Play();
                break;
            case "pickUpIngredient":
                // Picking up uses its own source, so it can sound over the general and tree
                // effects.
                pickUpPlayer.pitch = UnityEngine.Random.Range(0.9f, 1.05f);
                pickUpPlayer.clip = pickUpIngredientSFX;
                pickUpPlayer.Play();
                break;
            case "takeRequest":
                sfxPlayer.clip = takeRequestSFX;
                sfxPlayer.Play();
                break;
            case "finishRequest":
                sfxPlayer.clip = finishRequestSFX;
                sfxPlayer.Play();
                break;
            case "openShop":
                sfxPlayer.clip = openShopSFX;
                sfxPlayer.Play();
                break;
            case "closeShop":
                sfxPlayer.clip = closeShopSFX;
                sfxPlayer.Play();
                break;
            // This key reuses the finish-request clip rather than a clip of its own.
            case "interactWithCreature":
                sfxPlayer.clip = finishRequestSFX;
                sfxPlayer.Play();
                break;
            case "openBag":
                sfxPlayer.clip = openBagSFX;
                sfxPlayer.Play();
                break;
            case "closeBag":
                sfxPlayer.clip = closeBagSFX;
                sfxPlayer.Play();
                break;
            case "flipPage":
                sfxPlayer.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                sfxPlayer.clip = flipPageSFX;
                sfxPlayer.Play();
                break;
            case "switchTab":
                sfxPlayer.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                sfxPlayer.clip = switchTabSFX;
                sfxPlayer.Play();
                break;
            case "uiClick":
                sfxPlayer.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                sfxPlayer.clip = uiClickSFX;
                sfxPlayer.Play();
                break;
            case "quietUIClick":
                sfxPlayer.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                sfxPlayer.clip = quietUIClickSFX;
                sfxPlayer.Play();
                break;
            case "feedCreature":
                sfxPlayer.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                sfxPlayer.clip = feedCreatureSFX;
                sfxPlayer.Play();
                break;
            case "petCreature":
                sfxPlayer.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                sfxPlayer.clip = petCreatureSFX;
                sfxPlayer.Play();
                break;
            case "recieve":
                sfxPlayer.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                sfxPlayer.clip = recieveSFX;
                sfxPlayer.Play();
                break;
            // grow, shrink and both flying-fish keys share growShrinkPlayer, as do the two
            // useDessert variants, so starting any of them stops whichever of them is still
            // playing.
            case "grow":
                growShrinkPlayer.clip = growSFX;
                growShrinkPlayer.Play();
                break;
            case "shrink":
                growShrinkPlayer.clip = shrinkSFX;
                growShrinkPlayer.Play();
                break;
            case "flyingFishMount":
                growShrinkPlayer.clip = flyingFishMountSFX;
                growShrinkPlayer.Play();
                break;
            case "flyingFishDismount":
                growShrinkPlayer.clip = flyingFishDismountSFX;
                growShrinkPlayer.Play();
                break;
            // Keys must match exactly and are case-sensitive, so a misspelled or differently cased
            // key ends up here.
            default:
                Debug.LogError("ERROR! no corresponsing sound effect!");
                break;
        }
    }
}
