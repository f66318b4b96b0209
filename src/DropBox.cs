/*
 * Spawns a box prefab nine units up, level with the dino's current z.
 */
using UnityEngine;

public class DropBox : MonoBehaviour
{
    public GameObject box;
    public GameObject dino;

    public void SpawnBox()
    {
        Instantiate(box, new Vector3(0, 9, dino.transform.position.z), Quaternion.identity);
    }
}
