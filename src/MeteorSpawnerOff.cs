/*
 * Turns the spawner object on at start and off when Dead is called.
 */
using UnityEngine;

public class MeteorSpawnerOff : MonoBehaviour
{
    public GameObject spawner;

    void Start()
    {
        spawner.SetActive(true);
    }

    public void Dead()
    {
        spawner.SetActive(false);
    }


}
