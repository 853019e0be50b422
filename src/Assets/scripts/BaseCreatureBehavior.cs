/*
 This is the foundation of every creature's behavior. It uses functions to allow
 scripts that inherit from this specific base script to be able to adapt more easily
 when making new creatures.
 */
using UnityEngine;

/// <summary>
/// Base for creature movement. Subclasses choose a destination each frame and call goTowards, which
/// drives the Rigidbody's velocity and yaw.
/// </summary>
public abstract class BaseCreatureBehavior : MonoBehaviour
{
    [SerializeField] protected float visionRange = 10f;
    [SerializeField, Range(0, 360)] protected float visionAngle = 30f;
    [SerializeField] protected float homeRange = 100f;
    [SerializeField] protected float waitTime = 5f;
    [SerializeField] protected float moveSpeed = 50f;
    [SerializeField] protected GameObject home;
    protected int sizeTier = 1; // the maximum sizeTier that this animal will chase

    protected float timer; // The timer that goes off every "x" seconds to check if it should change destination
    protected GameObject player;
    protected Vector3 destination;
    protected Rigidbody rb;
    protected CreatureSpecies species;
    protected bool goingHome;

    protected virtual void Start()
    {
        rb = GetComponent<Rigidbody>();
        player = GameObject.FindGameObjectWithTag("Player");
        // Starting at waitTime means the first Update pushes timer past waitTime, so roaming picks
        // a destination right away instead of after waitTime seconds.
        timer = waitTime;
    }

    protected virtual void Update()
    {
        timer += Time.deltaTime;
    }

    protected virtual void chasePlayer()
    {

    }

    protected virtual void runAway()
    {
        
    }

    protected void goHome()
    {
        if (home == null)
        {
            print(this.gameObject.name + " has no home.");
            return;
        }

        // Farther than 1 unit means keep heading home. This uses the same radius at which
        // goTowards stops, so goingHome clears once the creature has arrived.
        if ((transform.position - home.transform.position).sqrMagnitude > 1)
        {
            goingHome = true;
            destination = home.transform.position;
        } else
        {
            goingHome = false;
        }
        
    }

    /// <summary>
    /// Gets a point within the range of home to roam to.
    /// </summary>
    protected virtual void roam()
    {
        if (home == null)
        {
            print(this.gameObject.name + " has no home.");
            return;
        }
    }

    /// <summary>
    /// Check to see if a given GameObject is within the creature's
    /// field of view
    /// </summary>
    /// <param name="g"></param>
    /// <returns></returns>
    protected bool scanFor(GameObject g)
    {        
        Vector3 playerDistance = g.transform.position - this.gameObject.transform.position;

        if (playerDistance.magnitude > visionRange)
        {
            return false;
        }

        playerDistance.Normalize(); // Give this a length of one so we can compare directions

        // The dot of two unit vectors is the cosine of the angle between them. With visionAngle 30
        // the half-angle is 15°, cos ≈ 0.966, so the target must be within 15° either side of
        // forward.
        if (Vector3.Dot(this.gameObject.transform.forward, playerDistance) < Mathf.Cos(visionAngle / 2 * Mathf.Deg2Rad))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Change the rigidbody's velocity to send it towards a location.
    /// </summary>
    /// <param name="loc"></param>
    protected void goTowards(Vector3 loc)
    {
        Vector3 direction = loc - this.gameObject.transform.position;

        // Within 1 unit counts as arrived. Stopping here also avoids normalizing a near-zero
        // vector.
        if (direction.sqrMagnitude <= 1)
        {
            // When we cross into this if statement, we're at the location
            rb.velocity = Vector3.zero;
            return;
        }

        direction.Normalize();

        rb.velocity = direction * moveSpeed * Time.deltaTime;
        // Atan2(x, z) measures yaw from +Z, Unity's forward, so the creature faces its travel
        // direction. Only the y rotation is set.
        float angle = Mathf.Atan2(rb.velocity.x, rb.velocity.z);

        transform.eulerAngles = new Vector3(0, angle * Mathf.Rad2Deg, 0);
    }


}
