/*
 * At start creates NumberOfNPC objects at the origin, each showing a yellow "@" at font size 96,
 * built with TextMeshPro when SpawnType is 0 and with the legacy TextMesh and TheFont for any
 * other value.
 */
using UnityEngine;


namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        /// <summary>
        /// Any value other than 0 selects the TextMesh branch, which needs TheFont assigned.
        /// </summary>
        public int SpawnType = 0;
        public int NumberOfNPC = 12;
        public Font TheFont;


        void Awake()
        {

        }


        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro textMeshPro = go.AddComponent<TextMeshPro>();
                    textMeshPro.alignment = TextAlignmentOptions.Center;
                    textMeshPro.fontSize = 96;
                    textMeshPro.text = "@";
                    // Color32 takes byte channels, so 255, 255, 0, 255 is opaque yellow.
                    textMeshPro.color = new Color32(255, 255, 0, 255);

                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh txt = go.AddComponent<TextMesh>();
                    // A TextMesh draws with its renderer's material, so the font's own material is
                    // set as well as the font, so that the glyphs come from that font's texture.
                    txt.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    txt.font = TheFont;
                    txt.anchor = TextAnchor.MiddleCenter;
                    txt.fontSize = 96;
                    txt.color = new Color32(255, 255, 0, 255);
                    txt.text = "@";
                }
            }
        }
    }
}
