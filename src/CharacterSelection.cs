using UnityEngine;

/// <summary>
/// Shows only the child model whose position matches the saved "Index" pref.
/// </summary>
public class CharacterSelection : MonoBehaviour
{
    GameObject[] charactersList;
    int index;


    private void Awake()
    {
        // Missing pref yields 0, so the first child is shown by default.
        index = PlayerPrefs.GetInt("Index");
    }
    /// <summary>
    /// Children must exist in selection order; an index past the child count throws.
    /// </summary>
    private void Start()
    {
        charactersList = new GameObject[transform.childCount];

        //fill the array with models

        for (int i = 0; i < transform.childCount; i++)
        {
            charactersList[i] = transform.GetChild(i).gameObject;
        }

        //deactivate all models

        foreach (GameObject go in charactersList)
            go.SetActive(false);

        //toggle on the selected character
        if (charactersList[index])
            charactersList[index].SetActive(true);
    }

    /// <summary>
    /// Same as Start, rereading "Index" so a new selection in the shop shows at once.
    /// </summary>
    public void Refresh()
    {
        index = PlayerPrefs.GetInt("Index");
        charactersList = new GameObject[transform.childCount];

        //fill the array with models

        for (int i = 0; i < transform.childCount; i++)
        {
            charactersList[i] = transform.GetChild(i).gameObject;
        }

        //deactivate all models

        foreach (GameObject go in charactersList)
            go.SetActive(false);

        //toggle on the selected character
        if(charactersList[index])
            charactersList[index].SetActive(true);
    }
}
