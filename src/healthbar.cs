using UnityEngine;

/// <summary>
/// A monster's health bar. folow.Start sets maxhp and target.
/// </summary>
public class healthbar : MonoBehaviour
{
    public float maxhp;
    public Transform target;

    // Update is called once per frame
    void Update()
    {
        // The target compares equal to null once its monster is destroyed; the bar goes with it.
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }
        // Just above the monster.
        transform.position = new Vector3(target.position.x, target.position.y + 0.8f, target.position.z);
        transform.localScale = new Vector3(target.GetComponent<folow>().HP / maxhp, transform.localScale.y, transform.localScale.z);
    }
}
