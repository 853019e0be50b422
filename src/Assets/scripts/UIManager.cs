/*
 * Keeps the on-screen candy counts current every frame, shows timed messages that fade out, and
 * sets the interaction prompt. It also dims or brightens the four effect button groups and the
 * reset buttons from the state of CandyEffects. Start records the message color and collects the
 * four button groups into lists before the first UpdateEffectsButtons, so later calls to it rely
 * on Start having run. Messages go through SetText, which starts FadeOutRoutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIManager : MonoBehaviour
{
    [SerializeField] GameObject[] effectButtons;
    [SerializeField] Text[] inventoryTexts;
    [SerializeField] Image[] buttonImages1;
    [SerializeField] Text[] buttonTexts1;
    [SerializeField] Image[] buttonImages2;
    [SerializeField] Text[] buttonTexts2;
    [SerializeField] Image[] buttonImages3;
    [SerializeField] Text[] buttonTexts3;
    [SerializeField] Image[] buttonImages4;
    [SerializeField] Text[] buttonTexts4;
    [SerializeField] Text[] resetButtonTexts;
    [SerializeField] Image[] resetButtonImages;

    [SerializeField] public GameObject pickedUpItemUI;
    [SerializeField] float pickUpWaitSeconds;
    [SerializeField] float messageFadeOutTime;

    /// <summary>
    /// Color a message is reset to before each fade, read in Start from the picked-up item text on
    /// the player interaction script.
    /// </summary>
    Color originalTextColor;

    [SerializeField] PlayerInteractionManager playerInteractionsScript;
    [SerializeField] InventoryManager inventoryManagerScript;
    [SerializeField] CandyEffects candyEffectsScript;

    [SerializeField] Text interactPrompt;


    /// <summary>
    /// Holds only the most recently started fade, which is the one StopFading stops.
    /// </summary>
    Coroutine fadeOuter;
    public IEnumerator fadeOutCoroutine;

    List<Text[]> allButtonTexts;
    List<Image[]> allButtonImages;

    //Runs at the start of the game right after Awake()
    private void Start()
    {
        originalTextColor = playerInteractionsScript.pickedUpItemUI.GetComponent<Text>().color;
        allButtonTexts = new List<Text[]>();
        allButtonImages = new List<Image[]>();

        // Order matters: index 1 of these lists is the second group, which UpdateEffectsButtons
        // dims on its own when GetMax() is below 2.
        allButtonTexts.Add(buttonTexts1);
        allButtonTexts.Add(buttonTexts2);
        allButtonTexts.Add(buttonTexts3);
        allButtonTexts.Add(buttonTexts4);

        allButtonImages.Add(buttonImages1);
        allButtonImages.Add(buttonImages2);
        allButtonImages.Add(buttonImages3);
        allButtonImages.Add(buttonImages4);

        UpdateEffectsButtons();
    }

    //Runs every frame
    private void Update()
    {
        UpdateInventory();
    }

    public void SetText(Text textObject, string message)
    {
        textObject.text = message; //the specified text is set to the message
        FadeOut(textObject);
    }

    public void FadeOut(Text textObject)
    {
        fadeOutCoroutine = FadeOutRoutine(textObject);
        this.fadeOuter = StartCoroutine(fadeOutCoroutine);
    }

    IEnumerator FadeOutRoutine(Text textObject)
    {
        // Resetting to the original color first makes a reused message visible again even if an
        // earlier fade left it clear.
        textObject.color = originalTextColor;
        yield return new WaitForSeconds(pickUpWaitSeconds);
        // With messageFadeOutTime 1, at t = 0.51 the color is about halfway to clear. The loop
        // ends just short of full transparency, and the object is then deactivated instead.
        for (float t = .01f; t < messageFadeOutTime; t += Time.deltaTime)
        {
            textObject.color = Color.Lerp(originalTextColor, Color.clear, Mathf.Min(1, t / messageFadeOutTime));
            yield return null;
        }
        // SetText does not reactivate the object, so a caller must activate the text again before
        // the next message can be seen.
        textObject.gameObject.SetActive(false);
    }

    public void UpdateInventory()
    {
        for (int i = 0; i < inventoryTexts.Length; i++)
        {
            // Text i shows candy i's count as "x" followed by the number, such as "x3", so the
            // candies list needs at least as many entries as there are texts.
            inventoryTexts[i].text = "x" + inventoryManagerScript.GetCandiesList().Get(i).getNumInBag();
        }
    }

    public void UpdateEffectsButtons()
    {
        // Only the alpha of each color changes, to 0.3 for dimmed or 1 for full, and its RGB is
        // kept. While an effect is active, every effect button is dimmed and the reset buttons are
        // full only when GetMax() is at least 1.
        if (candyEffectsScript.currentEffect != "")
        {
            for (int i = 0; i < allButtonTexts.Count; i++)
            {
                for (int j = 0; j < allButtonTexts[i].Length; j++)
                {
                    allButtonTexts[i][j].color = new Color(allButtonTexts[i][j].color.r, allButtonTexts[i][j].color.g, allButtonTexts[i][j].color.b, 0.3f);
                }
            }
            for (int i = 0; i < allButtonImages.Count; i++)
            {
                for (int j = 0; j < allButtonImages[i].Length; j++)
                {
                    allButtonImages[i][j].color = new Color(allButtonImages[i][j].color.r, allButtonImages[i][j].color.g, allButtonImages[i][j].color.b, 0.3f);
                }
            }

            if (candyEffectsScript.GetMax() >= 1)
            {
                for (int i = 0; i < resetButtonTexts.Length; i++)
                {
                    resetButtonTexts[i].color = new Color(resetButtonTexts[i].color.r, resetButtonTexts[i].color.g, resetButtonTexts[i].color.b, 1);
                }
                for (int i = 0; i < resetButtonImages.Length; i++)
                {
                    resetButtonImages[i].color = new Color(resetButtonImages[i].color.r, resetButtonImages[i].color.g, resetButtonImages[i].color.b, 1);
                }
            }
            else
            {
                for (int i = 0; i < resetButtonTexts.Length; i++)
                {
                    resetButtonTexts[i].color = new Color(resetButtonTexts[i].color.r, resetButtonTexts[i].color.g, resetButtonTexts[i].color.b, 0.3f);
                }
                for (int i = 0; i < resetButtonImages.Length; i++)
                {
                    resetButtonImages[i].color = new Color(resetButtonImages[i].color.r, resetButtonImages[i].color.g, resetButtonImages[i].color.b, 0.3f);
                }
            }
        }
        else
        {
            // With no active effect, the reset buttons are dimmed and the effect buttons are full,
            // except the second group when GetMax() is below 2. Example: GetMax() returning 1
            // leaves groups 1, 3 and 4 at alpha 1, and group 2 and the reset buttons at 0.3.
            for (int i = 0; i < allButtonTexts.Count; i++)
            {
                for (int j = 0; j < allButtonTexts[i].Length; j++)
                {
                    allButtonTexts[i][j].color = new Color(allButtonTexts[i][j].color.r, allButtonTexts[i][j].color.g, allButtonTexts[i][j].color.b, 1f);
                }
            }
            for (int i = 0; i < allButtonImages.Count; i++)
            {
                for (int j = 0; j < allButtonImages[i].Length; j++)
                {
                    allButtonImages[i][j].color = new Color(allButtonImages[i][j].color.r, allButtonImages[i][j].color.g, allButtonImages[i][j].color.b, 1);
                }
            }
            for (int i = 0; i < resetButtonTexts.Length; i++)
            {
                resetButtonTexts[i].color = new Color(resetButtonTexts[i].color.r, resetButtonTexts[i].color.g, resetButtonTexts[i].color.b, 0.3f);
            }
            for (int i = 0; i < resetButtonImages.Length; i++)
            {
                resetButtonImages[i].color = new Color(resetButtonImages[i].color.r, resetButtonImages[i].color.g, resetButtonImages[i].color.b, 0.3f);
            }

            if (candyEffectsScript.GetMax() < 2)
            {
                for (int i = 0; i < allButtonTexts[1].Length; i++)
                {
                    allButtonTexts[1][i].color = new Color(allButtonTexts[1][i].color.r, allButtonTexts[1][i].color.g, allButtonTexts[1][i].color.b, 0.3f);
                }
                for (int i = 0; i < allButtonImages[1].Length; i++)
                {
                    allButtonImages[1][i].color = new Color(allButtonImages[1][i].color.r, allButtonImages[1][i].color.g, allButtonImages[1][i].color.b, 0.3f);
                }
            }

        }
    }


    public void StopFading()
    {
        // Leaves the text at whatever color the fade had reached and does not deactivate it.
        StopCoroutine(fadeOuter);
    }

    public void setInteractPrompt(string p)
    {
        // Sets the prompt directly, without the fade used by SetText.
        interactPrompt.text = p;
    }
}
