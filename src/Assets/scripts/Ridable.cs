using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ridable : InteractableObject
{
    [SerializeField] private Transform transportTo;
    [SerializeField] private float rideTime = 1.5f;
    [SerializeField] private float fadeTime = 1f;
    [SerializeField] private GameObject fadeToBlack;
    [SerializeField] private SFXManager sfxManager;

    private Image[] fadeImages;

    private IEnumerator transitionCoroutine;

    public override bool interact()
    {

        // The shared in-event flag blocks a second ride, or another event, until this transition
        // clears it.
        if (!playerInteractionManager.GetCurrentlyInEvent())
        {
            sfxManager.PlaySoundEffect("flyingFishMount");
            playerInteractionManager.SetCurrentlyInEvent(true);
            transitionCoroutine = RideTransition();
            StartCoroutine(transitionCoroutine);
            // Player input stays off through the fade, the teleport and the wait. It is turned
            // back on before the fade back.
            characterController.enabled = false;
            return true;

        }
        else
        {
            return false;
        }

    }

    private IEnumerator RideTransition()
    {
        // Construct an array that will hold all of the Image components
        // of the children objects of the FadeBackBlackPanel
        fadeImages = fadeToBlack.GetComponentsInChildren<Image>();

        // Set the alpha of the black images to 0 so that we do not see
        // them when the game starts initially
        Color col = Color.clear; // Clear means a black color with alpha set to 0
        col.a = 0;

        for (int i = 0; i < fadeImages.Length; i++)
        {
            fadeImages[i].color = col;
        }

        // Make the FadeBackBlackPanel active
        fadeToBlack.SetActive(true);

        // Construct a while loop for each of the Images in the fadeImages array
        // that gradually increase the alpha to a value of 1
        float t = 0.01f;
        while (t < fadeTime)
        {
            // The lerp factor is t / fadeTime; with fadeTime 1 and t at 0.5, alpha is 0.5. Min
            // keeps the factor at or below 1.
            col = Color.Lerp(Color.clear, Color.white, Mathf.Min(1, t / fadeTime));
            for (int i = 0; i < fadeImages.Length; i++)
            {
                fadeImages[i].color = col;
            }

            yield return null; // This tells the routine to return and pick
            // up right at this location next frame

            t += Time.deltaTime;
        }

        // Make the assignment of the player's new transformation
        player.transform.position = transportTo.position;

        // Small wait before fading back in
        yield return new WaitForSeconds(rideTime);

        // Do the while loop again to lessen the alphas of the Images
        // down to a value of 0
        characterController.enabled = true;
        // The dismount sound plays as the fade back begins.
        sfxManager.PlaySoundEffect("flyingFishDismount");
        t = 0.01f;
        while (t < fadeTime)
        {
            col = Color.Lerp(Color.white, Color.clear, Mathf.Min(1, t / fadeTime));
            for (int i = 0; i < fadeImages.Length; i++)
            {
                fadeImages[i].color = col;
            }

            yield return null; // This tells the routine to return and pick
            // up right at this location next frame

            t += Time.deltaTime;
        }

        // Inactivate the FadeBackBlackPanel
        fadeToBlack.SetActive(false);
        // Cleared only after the panel is hidden, so a new ride cannot start mid-fade.
        playerInteractionManager.SetCurrentlyInEvent(false);
    }
}
