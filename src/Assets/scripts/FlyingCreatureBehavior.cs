/*
 * Flying creature that, every waitTime seconds, picks a random point in a cube of half-width
 * homeRange around home, height included, and flies toward it; timer starts at waitTime, so the
 * first pick happens on the first frame.
 */
using UnityEngine;

public class FlyingCreatureBehavior : BaseCreatureBehavior
{
    protected override void Update()
    {
        base.Update();
        

            if (timer > waitTime)
            {
                timer = 0;
                roam();
            }

        goTowards(destination);
        return;

    }

    protected override void roam()
    {
        base.roam();

        Vector3 dest = home.transform.position;

        dest.x += Random.Range(-homeRange, homeRange);
        dest.z += Random.Range(-homeRange, homeRange);
        dest.y += Random.Range(-homeRange, homeRange);

        destination = dest;
    }

    protected void followPath(Transform t)
    {
        destination = t.position;
    }
}
