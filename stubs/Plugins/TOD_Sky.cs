// Stand-in for the Time of Day asset (TOD_Sky): only the cycle, which advances with game time (no sky is drawn).
using UnityEngine;

[System.Serializable]
public class TOD_CycleParameters
{
    public float Hour = 12;
    public int Day = 1;
}

public class TOD_Sky : MonoBehaviour
{
    public static TOD_Sky Instance { get; private set; }

    public TOD_CycleParameters Cycle = new TOD_CycleParameters();
    public float DayLengthInMinutes = 30;

    void Awake() { Instance = this; }

    void Update()
    {
        Cycle.Hour += Time.deltaTime * 24f / (DayLengthInMinutes * 60f);
        while (Cycle.Hour >= 24)
        {
            Cycle.Hour -= 24;
            Cycle.Day++;
        }
    }
}
