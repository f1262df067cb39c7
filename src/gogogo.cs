using UnityEngine;

/// <summary>
/// Player bullet. Monsters, bombs and monster bullets read its dmg when they are hit.
/// </summary>
public class gogogo : MonoBehaviour
{
    public float dmg;
    public float speed;

    // Update is called once per frame
    void Update()
    {
        // transform.up is passed in self space, so its rotation counts twice; shoot halves the
        // angle to match.
        transform.Translate(transform.up * speed * Time.deltaTime);
    }
}
