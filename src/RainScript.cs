using System.Collections;
using UnityEngine;

/// <summary>
/// Weather: dry and rainy spells of random length follow each other. The rain effect object, if
/// set, shows while it rains.
/// </summary>
public class RainScript : MonoBehaviour
{
    static RainScript instance;

    public static RainScript Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<RainScript>();
            if (instance == null)
                instance = new GameObject("Rain").AddComponent<RainScript>();
            return instance;
        }
    }

    public bool isRain;
    public GameObject rain;
    /// <summary>
    /// Seconds, from x to y.
    /// </summary>
    public Vector2 dryTime = new Vector2(300f, 900f);
    public Vector2 rainTime = new Vector2(60f, 180f);

    IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(dryTime.x, dryTime.y));
            SetRain(true);
            yield return new WaitForSeconds(Random.Range(rainTime.x, rainTime.y));
            SetRain(false);
        }
    }

    void SetRain(bool state)
    {
        isRain = state;
        if (rain != null)
            rain.SetActive(state);
        Debug.Log(state ? "Rain starts" : "Rain stops");
    }
}
