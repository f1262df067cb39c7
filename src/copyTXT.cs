/*
 * Mirrors ctrlc's text into this object's Text component every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class copyTXT : MonoBehaviour
{
    public Text ctrlc;
    private void Update()
    {
        GetComponent<Text>().text = ctrlc.text;
    }
}
