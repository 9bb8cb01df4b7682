/*
 * The small picture of the rat that was just called, shown for a moment (SpawnRat). A new rat
 * shows its picture and starts the moment again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpawnRat : MonoBehaviour
{
    public RawImage Shot;

    const float ShowTime = 1.5f;
    float LeftTime = 0f;

    public void SpawnRat(uint id)
    {
        Shot.texture = Resources.Load<Texture2D>(GetLocalData.GetRatShotPath(id));
        LeftTime = ShowTime;
        gameObject.SetActive(true);
    }

    void Update()
    {
        LeftTime -= Time.deltaTime;
        if (LeftTime <= 0f)
        {
            gameObject.SetActive(false);
        }
    }
}
