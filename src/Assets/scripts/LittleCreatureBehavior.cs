/*
 * Ground creature that each frame picks one goal in priority order: go home when beyond homeRange
 * or already heading home; chase the player when seen and the player's size tier is at most its
 * own; otherwise roam to a random point every waitTime. It then moves toward the chosen
 * destination.
 */
using UnityEngine;

public class LittleCreatureBehavior : BaseCreatureBehavior
{
    private InteractableObject inter;
    protected override void Start()
    {
        base.Start();
        // A tier of 0 means it chases only a player whose current size tier is 0 or lower.
        sizeTier = 0;
        inter = GetComponent<InteractableObject>();
    }

    protected override void Update()
    {
        
        base.Update();



        // goingHome stays true until goHome finds the creature within 1 unit of home, so once it
        // leaves range it returns fully before it can chase again.
        if ((this.transform.position - home.transform.position).sqrMagnitude > homeRange * homeRange || goingHome == true)
        {
            goHome();
        }
        else if (scanFor(player) && player.GetComponent<CandyEffects>().currentSizeTier <= sizeTier)
        { 
            // Check if player is within line of site
            chasePlayer();
            
        }
        else
        {
            if (timer > waitTime)
            {
                timer = 0;
                roam();
            }
        }

        goTowards(destination);
    }

    protected override void chasePlayer()
    {
        destination = player.transform.position;
    }

    protected override void roam()
    {
        base.roam();

        Vector3 dest = home.transform.position;

        // Height is left at home's level, so roaming is only horizontal.
        dest.x += Random.Range(-homeRange, homeRange);
        dest.z += Random.Range(-homeRange, homeRange);

        destination = dest;
    }
}
