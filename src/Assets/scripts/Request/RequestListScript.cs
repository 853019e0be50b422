/*
 * Drives the request board interface. It shows a list of available requests with a detail pane and
 * a take action, and a list of taken requests with a detail pane and a deliver action. It also
 * keeps a second copy of the taken list and its details for the bag, a fading warning when
 * delivery fails and a reward panel that types out its text. All request data comes from
 * RequestManager through indexed GetAvailable and GetPending calls, so UI slot i maps onto request
 * i. displayedRequest and currentDetailsRequestIndex carry the current selection from the open
 * calls to TakeRequest and RequestInteract.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RequestListScript : MonoBehaviour
{
    [SerializeField] GameObject requestUI;
    [SerializeField] GameObject availableRequestUI;
    [SerializeField] GameObject availableRequestDetailsUI;
    [SerializeField] GameObject takenRequestUI;
    [SerializeField] GameObject detailsUI;


    /// <summary>
    /// Slots for pending requests. Slot i shows pending request i, and Start refills
    /// takenCustomerFromWhos from these buttons.
    /// </summary>
    [SerializeField] Button[] requestsTexts;
    [SerializeField] Button[] AvailableRequestButton;
    [SerializeField] Text availableRequestDetailText;
    [SerializeField] Image availableCustomerIcon;
    [SerializeField] Image[] requestedDessertsImages;
    [SerializeField] Text[] requestedDessertsAmounts;
    [SerializeField] Text fromPersonText;
    [SerializeField] Text requestTitle;
    [SerializeField] Text rewardTitleText;
    [SerializeField] Text availableEmptyText;

    [SerializeField] Image[] takenCustomerIcons;
    [SerializeField] Text[] takenCustomerFromWhos;

    /// <summary>
    /// Warning shown when a delivery fails. Start captures its colors and FadeOutRoutine fades it.
    /// </summary>
    [SerializeField] GameObject notEnoughMessage;
    [SerializeField] Text notEnoughText;
    [SerializeField] Image notEnoughImage;
    Color originalTextColor;
    Color originalImageColor;
    /// <summary>
    /// Seconds the warning stays fully visible before fading, and the length of the fade.
    /// </summary>
    [SerializeField] float waitTime;
    [SerializeField] float fadeOutTime;



    [SerializeField] Text takenRequestDetailText;
    [SerializeField] Image takenCustomerIcon;
    [SerializeField] Image[] takenRequestedDessertsImages;
    [SerializeField] Text[] takenRequestedDessertsAmounts;
    [SerializeField] Text takenFromPersonText;
    [SerializeField] Text takenRequestTitle;
    [SerializeField] Text takenRewardTitleText;

    [SerializeField] Sprite emptyBoxSprite;
    [SerializeField] Sprite regularBoxSprite;
    [SerializeField] Button deliverButton;


    [SerializeField] GameObject bagTakenRequestsGO;
    [SerializeField] GameObject bagDetailsUI;
    [SerializeField] Button[] bagRequestsTexts;
    [SerializeField] Image[] bagTakenCustomerIcons;
    [SerializeField] Text[] bagTakenCustomerFromWhos;
    [SerializeField] Text bagTakenRequestDetailText;
    [SerializeField] Image bagTakenCustomerIcon;
    [SerializeField] Image[] bagTakenRequestedDessertsImages;
    [SerializeField] Text[] bagTakenRequestedDessertsAmounts;
    [SerializeField] Text bagTakenFromPersonText;
    [SerializeField] Text bagTakenRequestTitle;
    [SerializeField] Text bagTakenRewardTitleText;
    [SerializeField] Text emptyText;
    public int bagCurrentDetailsRequestIndex;


    [SerializeField] Sprite clearImage;
    [SerializeField] TextMeshProUGUI rewardText;
    [SerializeField] Text rewardByText;
    [SerializeField] GameObject rewardGO;

    //For Showing Available Request Details
    RequestsSO displayedRequest;

    RequestManager requestManagerScript;
    InventoryManager inventoryManagerScript;

    [SerializeField] SFXManager sound;

    /// <summary>
    /// Cached label and icon of each available request button, filled in Start in the same order as
    /// AvailableRequestButton.
    /// </summary>
    Text[] availableRequestButtonTexts;
    Image[] availableRequestButtonImages;

    /// <summary>
    /// Pending index behind the open details pane. RequestInteract delivers this request.
    /// </summary>
    public int currentDetailsRequestIndex;
    // Start is called before the first frame update
    void Start()
    {
        requestManagerScript = GameObject.Find("GameManager").GetComponent<RequestManager>();
        inventoryManagerScript = GameObject.Find("GameManager").GetComponent<InventoryManager>();

        // The serialized takenCustomerFromWhos array is replaced by the first Text found under
        // each slot button, so after Start its length matches requestsTexts.
        takenCustomerFromWhos = new Text[requestsTexts.Length];
        availableRequestButtonTexts = new Text[AvailableRequestButton.Length];
        availableRequestButtonImages = new Image[AvailableRequestButton.Length];
        for (int i = 0; i < requestsTexts.Length; i += 1)
        {
            takenCustomerFromWhos[i] = requestsTexts[i].GetComponentInChildren<Text>();
        }

        for (int i = 0; i < AvailableRequestButton.Length; i += 1)
        {
            availableRequestButtonTexts[i] = AvailableRequestButton[i].GetComponentInChildren<Text>();
            // The icon comes from the button's child at index 1, so each button needs at least two
            // children.
            availableRequestButtonImages[i] = AvailableRequestButton[i].transform.GetChild(1).GetComponentInChildren<Image>();
        }


        // These refreshes read the arrays built above, so they must stay after the loops.
        ResetDisplayAvailable();
        ResetDisplayTaken();

        // Colors are saved once, before any fade, so each new warning can start again from full
        // opacity.
        originalImageColor = notEnoughImage.color;
        originalTextColor = notEnoughText.color;
    }

    public void OpenList()
    {
        requestUI.SetActive(true);
        rewardGO.SetActive(false);
    }

    public void CloseList()
    {
        requestUI.SetActive(false);
    }

    public void OpenAvailableList()
    {
        sound.PlaySoundEffect("uiClick");
        //Change Text to Empty
        if (requestManagerScript.GetAvailableLength() > 0)
        {
            availableEmptyText.gameObject.SetActive(false);
        }
        else
        {
            // With nothing available, the detail pane is hidden as well, leaving only the empty
            // label.
            availableEmptyText.gameObject.SetActive(true);
            availableRequestDetailsUI.SetActive(false);

        }

        rewardGO.SetActive(false);


        OpenList();
        availableRequestUI.SetActive(true);
        // The first available request is shown and remembered, so TakeRequest works without the
        // player picking one.
        if (requestManagerScript.GetAvailableLength() > 0)
        {
            displayedRequest = requestManagerScript.GetAvailable(0);
            ShowAvailableDetails(requestManagerScript.GetAvailable(0));
        }
        else
        {
            // With no request to show, every dessert slot is blanked and the detail text is
            // replaced with a placeholder.
            for (int i = 0; i < requestedDessertsImages.Length; i += 1)
            {
                requestedDessertsImages[i].sprite = clearImage;
                requestedDessertsAmounts[i].text = "";

                availableCustomerIcon.sprite = clearImage;
                availableRequestDetailText.text = "None Available at the Moment...";
            }
        }

        // Closing the taken list and refreshing the buttons last leaves only the available view
        // open, with its buttons current.
        CloseTakenList();
        ResetDisplayAvailable();
    }

    public void CloseAvailableList()
    {
        availableRequestDetailsUI.SetActive(false);
        availableRequestUI.SetActive(false);
        rewardGO.SetActive(false);
    }

    public void OpenTakenList()
    {
        sound.PlaySoundEffect("quietUIClick");
        OpenList();
        // Hides the details pane, which plays its own quiet click, and then the available list, so
        // only the taken list stays open.
        CloseDetails();
        takenRequestUI.SetActive(true);
        CloseAvailableList();
        ResetDisplayTaken();
    }

    public void CloseTakenList()
    {
        takenRequestUI.SetActive(false);
    }

    public void OpenDetails(int i)
    {
        sound.PlaySoundEffect("addIngredient");
        notEnoughMessage.SetActive(false);
        ShowTakenDetails(requestManagerScript.GetPending(i));
        detailsUI.SetActive(true);
        // Remembered so RequestInteract knows which pending request to deliver.
        currentDetailsRequestIndex = i;
        rewardGO.SetActive(false);


    }

    public void CloseDetails()
    {
        sound.PlaySoundEffect("quietUIClick");
        detailsUI.SetActive(false);
    }

    public void OpenDetailsinAvailable(int i)
    {
        sound.PlaySoundEffect("addIngredient");
        ShowAvailableDetails(requestManagerScript.GetAvailable(i));
        // Remembered so TakeRequest takes the request whose details are on screen.
        displayedRequest = requestManagerScript.GetAvailable(i);
    }

    public void RequestInteract()
    {
        // FinishRequest reports success. When it returns true, the details pane closes.
        if (requestManagerScript.FinishRequest(requestManagerScript.GetPending(currentDetailsRequestIndex)))
        {
            CloseDetails();
        }
        else
        {
            // On failure the warning appears, the selection is cleared and the fade coroutine is
            // stored in warningMessageCoroutine before it starts.
            notEnoughMessage.SetActive(true);
            DeselectButtons();
            warningMessageCoroutine = FadeOutRoutine(notEnoughMessage, notEnoughText, notEnoughImage);
            StartCoroutine(warningMessageCoroutine);
            
        }

        // The slots are rebuilt in both cases, then the empty label is hidden even when no pending
        // requests remain.
        ResetDisplayTaken();
        emptyText.gameObject.SetActive(false);
    }

    public void TakeRequest()
    {
        // Nothing happens until OpenAvailableList or OpenDetailsinAvailable has set a displayed
        // request.
        if (displayedRequest != null)
        {
            requestManagerScript.TakeRequest(displayedRequest);
            ResetDisplayAvailable();
            DeselectButtons();
            // After taking, the first remaining request is shown next. If none remain, the pane
            // gives way to the empty label.
            if (requestManagerScript.GetAvailableLength() > 0)
            {
                ShowAvailableDetails(requestManagerScript.GetAvailable(0));
                displayedRequest = requestManagerScript.GetAvailable(0);
            }
            else
            {
                availableRequestDetailsUI.SetActive(false);
                availableEmptyText.gameObject.SetActive(true);
            }
        }
    }

    void DeselectButtons()
    {
        // Clearing the EventSystem selection drops the highlight from the button that was just
        // pressed.
        GameObject myEventSystem = GameObject.Find("EventSystem");

        myEventSystem.GetComponent<EventSystem>().SetSelectedGameObject(null);
    }

    void ResetDisplayTaken()
    {
        // Stays true only when no slot gets a pending request, and it decides the empty label
        // below.
        bool allEmpty = true;
        for (int i = 0; i < requestsTexts.Length; i += 1)
        {
            // Slot i shows pending request i, and slots past the pending count are greyed out.
            // With three slots and one pending request, slot 0 is filled, while slots 1 and 2 read
            // Empty and cannot be clicked.
            if (i < requestManagerScript.GetPendingLength())
            {
               
                takenCustomerIcons[i].sprite = requestManagerScript.GetPending(i).requestGiver.GetIcon();
                takenCustomerFromWhos[i].text = requestManagerScript.GetPending(i).requestGiver.GetName();
                requestsTexts[i].gameObject.GetComponent<Image>().sprite = regularBoxSprite;
                requestsTexts[i].interactable = true;

                allEmpty = false;

            }
            else
            {
                takenCustomerIcons[i].sprite = clearImage;
                takenCustomerFromWhos[i].text = "Empty";
                requestsTexts[i].gameObject.GetComponent<Image>().sprite = emptyBoxSprite;
                requestsTexts[i].interactable = false;
            }
        }

        if (allEmpty)
        {
            emptyText.gameObject.SetActive(true);
        }
        else
        {
            emptyText.gameObject.SetActive(false);
        }
    }

    void ResetDisplayAvailable()
    {
        // Walks down from the last button and hides every button at or past the available count.
        // With five buttons and two requests, buttons 4, 3 and 2 are hidden.
        for (int i = (AvailableRequestButton.Length - 1); i >= requestManagerScript.GetAvailableLength(); i -= 1)
        {
            AvailableRequestButton[i].gameObject.SetActive(false);
        }

        // Then fills and shows the first count buttons. The available count must not exceed the
        // number of buttons, because these arrays are indexed directly.
        for (int i = 0; i < requestManagerScript.GetAvailableLength(); i += 1)
        {
            AvailableRequestButton[i].gameObject.SetActive(true);
            availableRequestButtonTexts[i].text = "From: " + requestManagerScript.GetAvailable(i).requestGiver.GetName();
            availableRequestButtonImages[i].sprite = requestManagerScript.GetAvailable(i).requestGiver.GetIcon();
        }
    }

    void ShowAvailableDetails(RequestsSO i)
    {
        availableRequestDetailsUI.SetActive(true);
        requestTitle.text = i.requestTitle;
        availableRequestDetailText.text = i.requestText;
        rewardTitleText.text = i.reward;
        fromPersonText.text = "- " + i.requestGiver.GetName();
        availableCustomerIcon.sprite = i.requestGiver.GetIcon();

        // requestedItem and requestedAmount are read as parallel arrays. A request with two items
        // on four slots fills slots 0 and 1 with a sprite and a text such as x 3, and blanks slots
        // 2 and 3.
        for (int j = 0; j < requestedDessertsImages.Length; j += 1)
        {
            if (j < i.requestedItem.Length)
            {
                requestedDessertsImages[j].sprite = i.requestedItem[j].dessertSprite;
                requestedDessertsAmounts[j].text = "x " + i.requestedAmount[j];
            }
            else
            {
                requestedDessertsImages[j].sprite = clearImage;
                requestedDessertsAmounts[j].text = "";
            }
        }
    }

    /// <summary>
    /// Same layout as ShowAvailableDetails, written to the taken details pane, which the caller
    /// activates.
    /// </summary>
    void ShowTakenDetails(RequestsSO i)
    {
        takenRequestTitle.text = i.requestTitle;
        takenRequestDetailText.text = i.requestText;
        takenRewardTitleText.text = i.reward;
        takenFromPersonText.text = "- " + i.requestGiver.GetName();
        takenCustomerIcon.sprite = i.requestGiver.GetIcon();

        for (int j = 0; j < takenRequestedDessertsImages.Length; j += 1)
        {
            if (j < i.requestedItem.Length)
            {
                takenRequestedDessertsImages[j].sprite = i.requestedItem[j].dessertSprite;
                takenRequestedDessertsAmounts[j].text = "x " + i.requestedAmount[j];
            }
            else
            {
                takenRequestedDessertsImages[j].sprite = clearImage;
                takenRequestedDessertsAmounts[j].text = "";
            }
        }
    }


    public void ShowResponse(RequestsSO i)
    {
        // The full text is assigned at once. showCharacters then reveals it by raising
        // maxVisibleCharacters, waiting 0.001 seconds per character and 0.1 seconds after sentence
        // punctuation.
        rewardText.text = i.finishInfo;
        rewardByText.text = "- " + i.requestGiver.GetName();
        StartCoroutine(showCharacters(i, 0.001f, 0.1f));

        detailsUI.SetActive(false);
        rewardGO.SetActive(true);
    }

    IEnumerator showCharacters(RequestsSO i, float seconds, float period)
    {
        int visibleChar = 0;
        int everyFive = 0;
        while (visibleChar < i.finishInfo.Length)
        {
            // This first step runs inside StartCoroutine before any yield, so the text is cut to
            // one character before it can be drawn in full.
            rewardText.maxVisibleCharacters = ++visibleChar;
            // The sound plays whenever the counter is 0. Counting 0 to 5 and wrapping plays it on
            // characters 1, 7, 13 and so on.
            if(everyFive == 0)
            {
                sound.PlaySoundEffect("write");
            }
            // A '.', '?' or '!' adds the longer pause and resets the counter, so the next sound
            // falls six characters later.
            if(i.finishInfo[visibleChar-1] == '.' || i.finishInfo[visibleChar - 1] == '?' || i.finishInfo[visibleChar - 1] == '!')
            {
                yield return new WaitForSeconds(period);
                everyFive = 0;
            }
            else
            {
                // A wait of 0.001 seconds still lasts until a later frame, so in practice about
                // one character appears per frame.
                yield return new WaitForSeconds(seconds);
            }

            if(everyFive == 5)
            {
                everyFive = 0;
            }
            else
            {
                ++everyFive;
            }
        }
    }
    

    public void HideResponse()
    {
        rewardGO.SetActive(false);
    }

    IEnumerator warningMessageCoroutine;
    IEnumerator FadeOutRoutine(GameObject warningMessageGO, Text textObject, Image image)
    {
        // The deliver button stays disabled through the whole wait and fade, and comes back on
        // only at the end.
        deliverButton.enabled = false;
        // Restoring the saved colors clears any fade left over from a previous warning.
        textObject.color = originalTextColor;
        image.color = originalImageColor;

        yield return new WaitForSeconds(waitTime);

        // Fades the text and image from their saved colors to clear over fadeOutTime seconds. With
        // fadeOutTime 1, both are halfway at t = 0.5.
        for (float t = 0.01f; t < fadeOutTime; t += Time.deltaTime)
        {
            textObject.color = Color.Lerp(originalTextColor, Color.clear, Mathf.Min(1, t / fadeOutTime));
            image.color = Color.Lerp(originalImageColor, Color.clear, Mathf.Min(1, t / fadeOutTime));
            yield return null;
        }
        // Hiding the message and re-enabling the button happen only once the loop ends.
        warningMessageGO.SetActive(false);
        deliverButton.enabled = true;
    }

    /// <summary>
    /// Opens the bag's copy of the taken list with its details pane closed and its slots rebuilt.
    /// </summary>
    public void OpenBagTakenList()
    {
        bagTakenRequestsGO.SetActive(true);
        CloseDetailsFromBag();
        ResetDisplayTakenFromBag();
    }

    void ResetDisplayTakenFromBag()
    {
        // Same slot rule as ResetDisplayTaken, applied to the bag slots, without the empty label.
        for (int i = 0; i < bagRequestsTexts.Length; i += 1)
        {
            if (i < requestManagerScript.GetPendingLength())
            {

                bagTakenCustomerIcons[i].sprite = requestManagerScript.GetPending(i).requestGiver.GetIcon();
                bagTakenCustomerFromWhos[i].text = requestManagerScript.GetPending(i).requestGiver.GetName();
                bagRequestsTexts[i].gameObject.GetComponent<Image>().sprite = regularBoxSprite;
                bagRequestsTexts[i].interactable = true;


            }
            else
            {
                bagTakenCustomerIcons[i].sprite = clearImage;
                bagTakenCustomerFromWhos[i].text = "Empty";
                bagRequestsTexts[i].gameObject.GetComponent<Image>().sprite = emptyBoxSprite;
                bagRequestsTexts[i].interactable = false;
            }
        }
    }

    public void OpenDetailsFromBag(int i)
    {
        ShowTakenDetailsFromBag(requestManagerScript.GetPending(i));
        bagDetailsUI.SetActive(true);
        // Remembered like currentDetailsRequestIndex, but for the bag view.
        bagCurrentDetailsRequestIndex = i;
    }

    public void CloseDetailsFromBag()
    {
        bagDetailsUI.SetActive(false);
    }

    void ShowTakenDetailsFromBag(RequestsSO i)
    {
        bagTakenRequestTitle.text = i.requestTitle;
        bagTakenRequestDetailText.text = i.requestText;
        bagTakenRewardTitleText.text = i.reward;
        bagTakenFromPersonText.text = "- " + i.requestGiver.GetName();
        bagTakenCustomerIcon.sprite = i.requestGiver.GetIcon();

        // Same parallel-array fill as ShowAvailableDetails, written to the bag details pane.
        for (int j = 0; j < bagTakenRequestedDessertsImages.Length; j += 1)
        {
            if (j < i.requestedItem.Length)
            {
                bagTakenRequestedDessertsImages[j].sprite = i.requestedItem[j].dessertSprite;
                bagTakenRequestedDessertsAmounts[j].text = "x " + i.requestedAmount[j];
            }
            else
            {
                bagTakenRequestedDessertsImages[j].sprite = clearImage;
                bagTakenRequestedDessertsAmounts[j].text = "";
            }
        }
    }
}
