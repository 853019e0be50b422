/*
 * Feeding interaction: when the bag holds at least consumedAmount of consumedItem, it runs the
 * base interaction (particles and events), plays the pickup or petting animation depending on
 * fish, plays the feed sound and subtracts the amount from the bag; otherwise nothing happens and
 * it returns false.
 */
using UnityEngine;

public abstract class FeedableThing : InteractableObject
{
    [SerializeField] private SFXManager sfxManagerScript;
    [SerializeField] protected CandySO consumedItem;
    [SerializeField] protected int consumedAmount = 1;
    [SerializeField] private bool fish;

    public override bool interact()
    {
        if (consumedItem.getNumInBag() >= consumedAmount)
        {
            base.interact();
            if (fish)
            {
                player.GetComponent<Animator>().SetBool("Pickup", true);
            }
            else
            {
                player.GetComponent<Animator>().SetBool("Petting", true);
            }
            sfxManagerScript.PlaySoundEffect("feedCreature");
            Debug.Log("Fed creature a " + consumedItem.candyName);
            
            consumedItem.addToNumInBag(-consumedAmount);
            return true;
        }
        else
        {
            return false;
        }
    }
}
