using UnityEngine;

public class collide_player_bullet : MonoBehaviour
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
        // Only cannon bullets on layer 14 remove this object.
        if (collision.gameObject.layer == 14) /*delo_bullet bullet */
        {
            Destroy(gameObject);
        }
    }
}
