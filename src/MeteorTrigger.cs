/*
 * Asks the Dino-tagged object's DropBox to drop a box whenever a Meteor-tagged collider enters
 * this trigger.
 */
using UnityEngine;

public class MeteorTrigger : MonoBehaviour
{
    DropBox dropBox;

    private void Awake()
    {
        dropBox = GameObject.FindGameObjectWithTag("Dino").GetComponent<DropBox>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Meteor")
        {
            SpawnBox();
        }
    }

    void SpawnBox()
    {
        dropBox.SpawnBox();
    }
}
