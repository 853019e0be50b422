using UnityEngine;

//Brings a picked up ingredient back after its respawn time, then removes itself
public class IngredientEgg : MonoBehaviour
{
    private GameObject spawnObject;
    private float timeLeft;

    public void SetSpawnObject(GameObject ingredient, float respawnTime)
    {
        spawnObject = ingredient;
        timeLeft = respawnTime;
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            spawnObject.SetActive(true);
            Destroy(gameObject);
        }
    }
}
