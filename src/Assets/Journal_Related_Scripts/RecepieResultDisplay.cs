using UnityEngine;
using UnityEngine.UI;

public class RecepieResultDisplay : MonoBehaviour    //this script deals with the 2nd part of the journal UI. It will display object given from recepie menu after user makes dessert
{
    //GameObjects
    [SerializeField] private Text ResultNames;
    [SerializeField] private Image ResultImage;

    /// <summary>
    /// The image object is re-enabled here because ClearResult hides it rather than removing the
    /// sprite.
    /// </summary>
    public void showResult(string name, Sprite image)   //show user what dessert they made
    {
        this.ResultImage.gameObject.SetActive(true);
        this.ResultNames.text = name;               //display given string and sprite. This is activated when user makes dessert and clicks on a dessert button 
        this.ResultImage.sprite = image;
    }
    public void ClearResult()                           //clear result after user has viewd it
    {
        ResultNames.text = "";                          //clear text
        this.ResultImage.gameObject.SetActive(false);
    }
}
