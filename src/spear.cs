using UnityEngine;

/// <summary>
/// Component with no behaviour. Its empty Start and Update do nothing.
/// </summary>
public class spear : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
