using UnityEngine;

/// <summary>
/// Base for every interactable object that the player can interact with
/// </summary>
public abstract class InteractableObject : MonoBehaviour
{
    [SerializeField] protected float interactionRange = 3f;
    [SerializeField] private int particleAmount = 15;
    [SerializeField] protected GameEvent[] iEvent;
    [SerializeField] private int giveChance = 40;
    [SerializeField] protected bool[] eventOneUse;
    [SerializeField] protected PlayerInteractionManager pm;
    protected GameObject player;

    protected UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl characterController;
    protected PlayerInteractionManager playerInteractionManager;

    [SerializeField] private string interactAction; // Action Name like Exit, Pet Plant, Pet Creature, Pick Up, Create Candy, Open Request, Transfer

    [SerializeField] protected InteractableObject next;
    [SerializeField] private ParticleSystem pSystem;
    private bool added;

    /// <summary>
    /// Unregisters from the prompt list, removes this component and enables next, so next must be
    /// assigned. Destroy takes effect at the end of the frame, so the following line still runs.
    /// </summary>
    public void ActivateNextInteract() {
        pm.RemoveFromInteractable(gameObject);
        Destroy(this);
        next.enabled = true;
    }

    protected virtual void Start()
    {
        
        player = GameObject.FindGameObjectWithTag("Player");
        // Replaces any Inspector value with this object's ParticleSystem, which interact emits
        // from.
        pSystem = gameObject.GetComponent<ParticleSystem>();

        characterController = player.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>();
        playerInteractionManager = player.GetComponent<PlayerInteractionManager>();
    }

    protected virtual void Update()
    {
        bool interact = checkForInteract();

        // added tracks registration so each enter or leave calls AddToInteractable or
        // RemoveFromInteractable once, not every frame.
        if (interact == true && added == false)
        {
            pm.AddToInteractable(this.gameObject);
            added = true;
        } else if (interact == false && added == true)
        {
            pm.RemoveFromInteractable(this.gameObject);
            added = false;
        }


    }

    /// <summary>
    /// Check if the player is within interaction range to show the interact prompt
    /// </summary>
    protected bool checkForInteract()
    {
        // Compares squared distances to avoid a square root: the default range of 3 compares
        // against 9.
        if ((this.gameObject.transform.position - player.transform.position).sqrMagnitude < interactionRange * interactionRange)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// interact function is called when player interacts with the interactable object
    /// </summary>
    public virtual bool interact()
    {
        pSystem.Emit(particleAmount);

        for (int i = 0; i < iEvent.Length; i++)
        {
            if (iEvent[i] != null)
            {

                // One-use events fire once and are nulled, so the null check skips them on later
                // interactions.
                if (eventOneUse != null && i < eventOneUse.Length && eventOneUse[i] == true) // Do this event and then delete this reference to this event. Used for stuff that isn't random, sequencial
                {
                    iEvent[i].Raise();
                    iEvent[i] = null; // Can interact with this thing once
                }
                else
                {
                    if (eventOneUse == null || i >= eventOneUse.Length || eventOneUse[i] == false)
                    {
                        // An event asset with exactly this name always fires from a repeatable
                        // slot and skips the random roll.
                        if (iEvent[i].name == "OnCreaturePet(Camera)")
                        {
                            iEvent[i].Raise();
                            continue;
                        }
                    }

                    if (eventOneUse == null || i >= eventOneUse.Length || eventOneUse[i] == false) // This will do the "events" at random
                    {
                        // Integer Range(0, 100) returns 0 to 99, so giveChance 40 fires 40% of the
                        // time; 0 never fires and 100 or more always fires.
                        if (Random.Range(0, 100) < giveChance)
                        {
                            iEvent[i].Raise();
                        }
                    }
                }

                
            }
        }
        // The base interaction always reports success.
        return true;
    }

    public string getInteractAction()
    {
        return interactAction;
    }
}
