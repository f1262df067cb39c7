using UnityEngine;

public class bullet_destroy_collision : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Monsters removed here skip folow's death path, so no money is paid and the live count is
        // unchanged.
        if ((collision.gameObject.layer == 8) | (collision.gameObject.layer == 9)) /* player bullet | monster */
        {
            Destroy(collision.gameObject);
        }

    }
}
