using UnityEngine;

public class ExitingTutorialArea : MonoBehaviour
{
    GameManager gameManager;
    SoundSettings soundSettingsScript; 
    
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        soundSettingsScript = GameObject.Find("GameManager").GetComponent<SoundSettings>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any collider leaving this trigger turns auto-hide on. RefreshToggle runs afterwards, so it
    /// sees the change.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        gameManager.autoHideUI = true;
        soundSettingsScript.RefreshToggle();
    }
}
