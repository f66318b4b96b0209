/*
 * Relays BiteEvent to Eated on the Player component of the object tagged Player, found at Start.
 */
using UnityEngine;

public class BiteHandler : MonoBehaviour
{

    Player playerDeath;

    void Start()
    {
        playerDeath = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void BiteEvent()
    {
        playerDeath.Eated();
    }
}
