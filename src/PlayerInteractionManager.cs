using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class PlayerInteractionManager : MonoBehaviour
{
    public static bool enteredInteractionRange = false;
    public static bool currentlyInEvent = false;

    private Animator characterAnimator;

    private IEnumerator playerFreezeCoroutine;
    private IEnumerator warningMessageCoroutine;

    [SerializeField] private float pickedUpItemWait=2;    
    [SerializeField] private GameObject notEnoughMessage;
    [SerializeField] private Text notEnoughText;
    [SerializeField] private Image notEnoughImage;
    
    private Color originalTextColor;
    private Color originalImageColor;
    
    [SerializeField] private float waitTime;
    [SerializeField] private float fadeOutTime;

    [SerializeField] public GameObject interactPromptUI;    //The UI applet that appears when the player can interact, it says 'E to interact'
    [SerializeField] public GameObject pickedUpItemUI;
    [SerializeField] public GameObject newItemUI;

    [SerializeField] private SFXManager sfxManagerScript;
    [SerializeField] private UIManager uiManagerScript;
    [SerializeField] private InventoryManager inventoryManagerScript;

    [SerializeField] private GameObject player;

    private GameManager gameManagerScript;

    private MetricsManager metric; 

    // 0 = Null
    // 1 = Pickup
    // 2 = Climb
    // 3 = Interact with creature
    private int actionState = 0;

    private ThirdPersonUserControl characterController;
                                                    //PLAYER INTERACTION MANAGER
    private void Start()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();         //sets the game manager script
        characterController = this.GetComponent<ThirdPersonUserControl>();                  //sets the character controller script
        characterAnimator = this.GetComponent<Animator>();
        currentlyInEvent = false;                           //an event of the last scene ended with it

        metric = GameObject.Find("GameManager").GetComponent<MetricsManager>();

        interactPromptUI.SetActive(false);                  //disable the interact prompt UI
        pickedUpItemUI.SetActive(false);                    //disable the picked up item UI

        this.originalImageColor = this.notEnoughImage.color;
        this.originalTextColor = this.notEnoughText.color;
    }
    List<GameObject> objectsInRange = new List<GameObject>();  
    void Update()                                           
    {
        if (objectsInRange.Count <= 0)                                              //disables the interaction prompt when there is no interactables in range
        {
            interactPromptUI.SetActive(false);                                      //disables the UI
            enteredInteractionRange = false;                                                   //sets this bool to false
        }
        else                                                                                    //enables interaction prompt when there is an interactable in range
        {
            interactPromptUI.SetActive(true);                                       //enables the UI
            enteredInteractionRange = true;                                                    //sets this bool to true
        }

        if (objectsInRange.Count >1 ) {               // dynamically sorts list
            Organize();
            updatePromp();
        }

        if (enteredInteractionRange && objectsInRange.Count > 0 && gameManagerScript.shopAvailable == false && Input.GetKeyDown("e") && currentlyInEvent == false)                          //player pressing 'e' when ingredient is in range
        {
            if (actionState == 1) {                                             //action = Pickup
                GetIngredient(objectsInRange[0].GetComponent<IngredientScript>().thisIngredient);
                characterAnimator.SetBool("Pickup", true);
                GameObject newSpawner = new GameObject("spawner");      //spawn a new reverse-spawner
                newSpawner.AddComponent<IngredientEgg>().SetSpawnObject(objectsInRange[0], objectsInRange[0].GetComponent<IngredientScript>().thisIngredient.respawnTime);
            }
            else if(actionState == 2) {                                         //action = climb
                Vector3 diff = new Vector3(player.transform.position.x - objectsInRange[0].transform.position.x, 
                    0,
                    player.transform.position.z - objectsInRange[0].transform.position.z);
                player.transform.position = objectsInRange[0].GetComponent<LedgeScript>().offsetDestination+diff;
            }
            else if(actionState == 3) {                                         //action = interact
                foreach (InteractableObject s in objectsInRange[0].GetComponents<InteractableObject>()) {
                    if (s.enabled){
                        if (s.interact()) {                                             //See whether or not the player was able to pay the price
                        FreezeUnfreezePlayer(true, 1.5f);
                        break;
                        }
                        else {
                            notEnoughMessage.SetActive(true);
                            warningMessageCoroutine = FadeOutRoutine(this.notEnoughMessage, this.notEnoughText, this.notEnoughImage);
                            StartCoroutine(warningMessageCoroutine);
                        }
                        break;
                    }
                }
                metric.AddToInteractions(1);
            }
        }
    }

    // Makes the player pick up an ingredient
    public void GetIngredient(IngredientSO ingred)
    {
        if (uiManagerScript.fadeOutCoroutine != null)
        {
            uiManagerScript.StopFading();
        }
        uiManagerScript.SetText(this.pickedUpItemUI.GetComponent<Text>(), "Picked up a " + ingred.ingredName + "!");

        inventoryManagerScript.AddIngredient(ingred.ingredIndex, 1);
        pickedUpItemUI.SetActive(true);                                                     //show the picked up item UI
        FreezeUnfreezePlayer(true, 0.3f);                                                  //Freeze player movement temporarily
        metric.AddToIngredientsCollected(1); 
    }
    //OnTriggerEnter placed here so *every* interactable thing can use it
    public void AddToInteractable(GameObject i) {                               // adds to objectsInRange when near
        objectsInRange.Add(i);
        Organize();
        updatePromp();
    }

    //OnTriggerExit of something
    public void RemoveFromInteractable(GameObject i) {                          // removes from objectsInRange when away
        objectsInRange.Remove(i);
        updatePromp();
    }

    private void OnTriggerEnter(Collider other) {                              // ingredients and ledges come in range, or the shop
        if (other.CompareTag("Ingredient") || other.CompareTag("Climable")) {
            AddToInteractable(other.gameObject);
        }
        else if (other.CompareTag("Shop")) {
            gameManagerScript.MakeShopAvailable(true);
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.CompareTag("Ingredient") || other.CompareTag("Climable")) {
            RemoveFromInteractable(other.gameObject);
        }
        else if (other.CompareTag("Shop")) {
            gameManagerScript.MakeShopAvailable(false);
        }
    }

    public void updatePromp() {
        if (objectsInRange.Count > 0 && !gameManagerScript.shopAvailable) {
            if (objectsInRange[0].CompareTag("Ingredient")) {
                uiManagerScript.setInteractPrompt("'E' to Pick Up");             
                actionState = 1;
            }
            else if(objectsInRange[0].CompareTag("Climable")) {
                uiManagerScript.setInteractPrompt("'E' to Climb");
                actionState = 2;
            }
            else if(objectsInRange[0].CompareTag("Creature")) {
                foreach (InteractableObject s in objectsInRange[0].GetComponents<InteractableObject>()) {
                    if (s.enabled) {
                        uiManagerScript.setInteractPrompt("'E' to " + s.getInteractAction()); 
                        break;
                    }
                }
                actionState = 3;
            }
            else {
                actionState = 0; 
            }
        }
        else {
            actionState = 0;
        }
    }


    //This function is called whenever the player picks up or interacts with something that requires player to temporarily stop moving
    public void FreezeUnfreezePlayer(bool freeze, float time)                       //if true, freeze the player for the given amount of time. Else, unfreeze the player
    {
        characterController.enabled = !freeze;
        if (freeze)
        {
            characterController.gameObject.GetComponent<Animator>().SetBool("isMoving", true);
            playerFreezeCoroutine = playerFreezeTimer(time);
            StartCoroutine(playerFreezeCoroutine);
        }
    }

    private IEnumerator playerFreezeTimer(float time)
    {
        currentlyInEvent = true;
        yield return new WaitForSeconds(time/2);               //Waits some amount of time after the player presses 'e'
        if(actionState == 1) {
            sfxManagerScript.PlaySoundEffect("pickUpIngredient");
            Debug.Log("Objects in range size: " + objectsInRange.Count);  
            objectsInRange[0].SetActive(false); 
            objectsInRange.RemoveAt(0);
            updatePromp();
        }
                                                              
        yield return new WaitForSeconds(time/2);           
        currentlyInEvent = false;
        characterController.enabled = true;

    }

    private IEnumerator FadeOutRoutine(GameObject warningMessageGO, Text textObject, Image image)
    {
        currentlyInEvent = true;
        textObject.color = this.originalTextColor;
        image.color = this.originalImageColor;

        yield return new WaitForSeconds(waitTime);

        for (float t = 0.01f; t < this.fadeOutTime; t += Time.deltaTime)
        {
            textObject.color = Color.Lerp(originalTextColor, Color.clear, Mathf.Min(1, t / this.fadeOutTime));
            image.color = Color.Lerp(originalImageColor, Color.clear, Mathf.Min(1, t / this.fadeOutTime));
            yield return null;

        }

        warningMessageGO.SetActive(false);
        currentlyInEvent = false;
    }

    private void Organize() {   // re organizes list in terms of closeness
        objectsInRange = objectsInRange.OrderBy(x => (this.transform.position - x.transform.position).sqrMagnitude).ToList();
    }

    public void SetCurrentlyInEvent(bool inEvent) {
        currentlyInEvent = inEvent;
    }
    public bool GetCurrentlyInEvent() {
        return currentlyInEvent;
    }

}
