using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The tutorial's lion. It runs at the player, then slows time down until the player strikes,
/// then runs off. TutorialCore waits on Time.timeScale for both changes.
/// </summary>
public class TutorialCreep_Scr : MonoBehaviour
{
    [SerializeField]
    private float speed = 6f;
    [SerializeField]
    private float attackDistance = 3f;
    /// <summary>
    /// Below TutorialCore's 0.05 mark.
    /// </summary>
    [SerializeField]
    private float slowTimeScale = 0.01f;
    [SerializeField]
    private float fleeTime = 3f;

    public IEnumerator IEUpdate()
    {
        Transform player = PlayerStats.instance.transform;
        Vector3 toPlayer;
        while ((toPlayer = Ground(player.position - transform.position)).magnitude > attackDistance)
        {
            Step(toPlayer);
            yield return null;
        }

        bool struck = false;
        Action strike = () => struck = true;
        PlayerAttack.meleAttack += strike;
        Time.timeScale = slowTimeScale;
        while (!struck)
        {
            yield return null;
        }
        PlayerAttack.meleAttack -= strike;
        Time.timeScale = 1f;

        for (float t = 0; t < fleeTime; t += Time.deltaTime)
        {
            Step(Ground(transform.position - player.position));
            yield return null;
        }
        gameObject.SetActive(false);
    }

    static Vector3 Ground(Vector3 direction)
    {
        direction.y = 0;
        return direction;
    }

    /// <summary>
    /// Turns to the direction and moves that way for one frame.
    /// </summary>
    void Step(Vector3 direction)
    {
        transform.rotation = Quaternion.LookRotation(direction);
        transform.position += direction.normalized * speed * Time.deltaTime;
    }
}
