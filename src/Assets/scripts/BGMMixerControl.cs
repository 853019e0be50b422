using UnityEngine;
using UnityEngine.Audio;

//Moves the music between the mixer's snapshots for where the player is
public class BGMMixerControl : MonoBehaviour
{
    [SerializeField] private AudioMixerSnapshot originalSnapshot;
    [SerializeField] private AudioMixerSnapshot area1Snapshot;
    [SerializeField] private AudioMixerSnapshot shopSnapshot;
    [SerializeField] private AudioMixerSnapshot pausedSnapshot;
    [SerializeField] private float transitionTime = 1f;
    [SerializeField] private GameManager gameManager;

    private AudioMixerSnapshot worldSnapshot; //the music outside the shop

    public void OriginalSnapshot()
    {
        worldSnapshot = originalSnapshot;
        worldSnapshot.TransitionTo(transitionTime);
    }

    public void OriginalArea1Audio()
    {
        worldSnapshot = area1Snapshot;
        worldSnapshot.TransitionTo(transitionTime);
    }

    //The shop's music while the shop is open, else the world's
    public void ShopAudio()
    {
        if (gameManager.shopUI.activeSelf)
        {
            shopSnapshot.TransitionTo(transitionTime);
        }
        else
        {
            worldSnapshot.TransitionTo(transitionTime);
        }
    }

    //Paused music while the quit menu is open, else the music of where the player is
    public void PauseSoundTransition()
    {
        if (gameManager.quitMenu.activeSelf)
        {
            pausedSnapshot.TransitionTo(transitionTime);
        }
        else
        {
            ShopAudio();
        }
    }
}
