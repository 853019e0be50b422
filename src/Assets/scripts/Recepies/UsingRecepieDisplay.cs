using UnityEngine;
using UnityEngine.UI;

public class UsingRecepieDisplay : MonoBehaviour
{
    [SerializeField] Image[] ingredientImages;
    [SerializeField] RecepiesScript rs;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Shows one image per recipe entry and hides the rest; the list must not be longer than
    /// ingredientImages.
    /// </summary>
    public void updateText()
    {
        for (int i = 0; i < rs.getList().Count; i++)
        {
            ingredientImages[i].gameObject.SetActive(true);
            ingredientImages[i].sprite = rs.getList()[i].ingredSprite;
        }

        for (int i = rs.getList().Count; i < ingredientImages.Length; i++)
        {
            ingredientImages[i].gameObject.SetActive(false);
        }
    }
}
