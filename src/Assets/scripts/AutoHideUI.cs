/*
 * Hides the game UI while the player moves or presses any of the game manager's action keys. It
 * brings the UI back with a fade once timeToWait seconds pass with the UI hidden and neither the
 * shop nor the bag open. Start snapshots every text and image color so the fade can restore them,
 * Update decides between hiding and scheduling a show, and ShowUISystem restarts the fade
 * coroutine. When the game manager's autoHideUI flag is off, the UI is shown once and this
 * component disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AutoHideUI : MonoBehaviour
{
    [SerializeField] GameObject gameUI;
    GameManager gameManager;
    Text[] uiTexts;
    Image[] uiImages;
    /// <summary>
    /// Filled in the same order as uiTexts, so index i holds the color for uiTexts[i]; the image
    /// list pairs with uiImages the same way.
    /// </summary>
    List<Color> originalTextColors = new List<Color>();
    List<Color> originalImageColors = new List<Color>();

    [SerializeField] float fadeInTime;
    [SerializeField] float timeToWait = 2.5f;

    IEnumerator fadeCoroutine;
    /// <summary>
    /// True while a delayed show is pending or has already run since the last hide, so Update
    /// schedules at most one ShowUISystem per hide.
    /// </summary>
    bool invoked;


    //Runs at the start of the game right after Awake()
    private void Start()
    {
        gameManager = gameObject.GetComponent<GameManager>();

        gameUI = gameManager.gameUI;

        uiTexts = gameUI.GetComponentsInChildren<Text>();

        uiImages = gameUI.GetComponentsInChildren<Image>();

        originalTextColors.Clear();
        foreach (Text t in uiTexts)
        {
            originalTextColors.Add(t.color);
        }

        originalImageColors.Clear();
        foreach (Image i in uiImages)
        {
            originalImageColors.Add(i.color);
        }

        // Created here so the StopCoroutine calls in Update and ShowUISystem have a non-null
        // enumerator before any fade has started.
        fadeCoroutine = FadeInRoutine();
    }

    //Runs every frame
    private void Update()
    {
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D) || Input.GetKeyDown(gameManager.interactKey) || Input.GetKeyDown(gameManager.openCloseBagKey) || Input.GetKeyDown(gameManager.dessert0Key) || Input.GetKeyDown(gameManager.dessert1Key) || Input.GetKeyDown(gameManager.sizeResetKey))
        {
            if (gameManager.autoHideUI)
            {
                StopCoroutine(fadeCoroutine);

                CancelInvoke("ShowUISystem");
                Debug.Log("Hiding UI!");
                gameUI.SetActive(false);
                this.invoked = false;
                return;
            }
        }

        if (!gameUI.activeSelf && !gameManager.shopUI.activeSelf && !gameManager.bagUI.activeSelf && !invoked)
        {
            Invoke("ShowUISystem", timeToWait);
            this.invoked = true;
        }

        if (!gameManager.autoHideUI)
        {
            if (!gameUI.activeSelf && !this.invoked)
            {
                ShowUISystem();
            }

            this.enabled = false;
        }
    }

    private void ShowUISystem()
    { 
        StopCoroutine(fadeCoroutine);

        // An enumerator that has run to its end cannot be restarted, so each show builds a fresh
        // one.
        fadeCoroutine = FadeInRoutine();
        StartCoroutine(fadeCoroutine);
    }

    //Coroutine for fading the UI back in with a set speed
    IEnumerator FadeInRoutine()
    {
        gameUI.SetActive(true);
        Debug.Log("Showing UI!");

        //Sets !!ALL!! text in the UI to visible over a set amount of seconds
        for (float t = .01f; t - Time.deltaTime < fadeInTime; t += Time.deltaTime) //one pass past the end, at the full colors
        {
            for (int i = 0; i < uiTexts.Length; i++)
            {
                uiTexts[i].color = Color.Lerp(Color.clear, originalTextColors[i], Mathf.Min(1, t / fadeInTime));
            }
            for (int i = 0; i < uiImages.Length; i++)
            {
                uiImages[i].color = Color.Lerp(Color.clear, originalImageColors[i], Mathf.Min(1, t / fadeInTime));
            }
            yield return null;
        }
    }
}
