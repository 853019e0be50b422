/*
 * Petting interaction: runs the base interaction, plays the petting animation and sound, and
 * always reports success.
 */
using UnityEngine;


public class PettableThing : InteractableObject
{
    [SerializeField] private Color changeColor;
    [SerializeField] private SFXManager sfxManagerScript;


    public override bool interact()
    {
        base.interact();
        player.GetComponent<Animator>().SetBool("Petting", true);
        sfxManagerScript.PlaySoundEffect("petCreature");
        return true;
    }
}
