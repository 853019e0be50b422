/*
 * Feeding that resizes the object: each successful feed, up to maxFeedAmount, scales it by
 * bigChungusMultiplier over two seconds and shifts its interaction range, and once the last feed's
 * resize finishes, the next interactable takes over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FeedableThingLargify : FeedableThing
{
    private int timesFed;
    [SerializeField] private float bigChungusMultiplier = 2f;
    [SerializeField] private int maxFeedAmount = 2;
    /// <summary>
    /// True from a successful feed until LerpGrow ends; while set, interact neither feeds nor
    /// fails.
    /// </summary>
    private bool growing;

    private const float rangeIncrease1 = 0.5f;
    private const float rangeIncrease2 = 1f;
    private const float rangeDecrease1 = -2f;
    private const float rangeDecrease2 = -1f;

    public override bool interact()
    {
        // Presses during a resize return true without consuming candy; presses after the feed
        // limit return false.
        if (timesFed < maxFeedAmount && growing == false)
        {
            if (consumedItem.getNumInBag() >= consumedAmount)
            {
                // FeedableThing.interact re-checks the bag and does the subtraction, animation and
                // sound; the check just above guarantees it succeeds.
                base.interact();
                timesFed++;

                // Interaction range addition
                if (bigChungusMultiplier >= 1 && timesFed == 1) //1st time for Large size
                {
                    // Starting from the default range of 3, a multiplier of 2 gives 3.5 after the
                    // first feed and 4.5 after the second; a multiplier below 1 subtracts 2 and
                    // then 1 instead.
                    interactionRange += rangeIncrease1;
                }
                else if (bigChungusMultiplier >= 1 && timesFed == 2) //2nd time for Large size
                {
                    interactionRange += rangeIncrease2;
                }

                // Interaction range substraction
                if (bigChungusMultiplier < 1 && timesFed == 1) //1st time for small size
                {
                    interactionRange += rangeDecrease1;
                }
                else if (bigChungusMultiplier < 1 && timesFed == 2) //2nd time for small size
                {
                    interactionRange += rangeDecrease2;
                }


                growing = true;

                StartCoroutine(LerpGrow(bigChungusMultiplier, 2));
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (growing)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
    }

    private IEnumerator LerpGrow(float scale, float seconds)
    {
        Vector3 originalSize = this.gameObject.transform.localScale;
        float spentTime = 0;

        while (spentTime < seconds)
        {
            // Each frame blends from the current scale, not the starting one, toward originalSize
            // * scale, so most of the change happens early; with scale 2, a size of 1 heads to 2,
            // and a second feed then heads from 2 to 4.
            this.gameObject.transform.localScale = Vector3.Lerp(this.gameObject.transform.localScale, originalSize * scale, spentTime / seconds);
            spentTime += Time.deltaTime;

            yield return null;
        }

        growing = false;

        // Only the final feed's resize hands control to next, which removes this object from the
        // interactables, destroys this component and enables next.
        if (timesFed >= maxFeedAmount && next != null)
        {
            ActivateNextInteract();
        }

        yield return null;
    }
}
