using UnityEngine;

public class bomb : MonoBehaviour
{
    public float speed = 2;
    public float dmg = 10;
    public GameObject target;
    public GameObject spw;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player");
        spw = GameObject.FindGameObjectWithTag("spwn");
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 direction = target.transform.position - transform.position;
        direction.Normalize();
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        // The halved angle makes up for Translate applying the rotation twice; the bomb re-aims at
        // the player every frame.
        transform.rotation = Quaternion.Euler(0, 0, (angle - 90) / 2);

        
        {
            transform.Translate(transform.up * speed * Time.deltaTime);

        }
        // Zero live monsters, which also holds after the player's death reset, removes the bomb.
        if (spw.GetComponent<spawn>().live_monsters == 0)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        try
        {
            // A layer-8 object without gogogo throws, and the catch leaves the bomb unchanged.
            // Otherwise the larger dmg survives with the difference; equal values remove both.
            if (collision.gameObject.layer == 8) /*player bullet */
            {
                if (dmg > collision.gameObject.transform.GetComponent<gogogo>().dmg)
                {
                    dmg -= collision.gameObject.transform.GetComponent<gogogo>().dmg;
                    Destroy(collision.gameObject);
                }
                else if (dmg < collision.gameObject.transform.GetComponent<gogogo>().dmg)
                {
                    collision.gameObject.transform.GetComponent<gogogo>().dmg -= dmg;
                    Destroy(gameObject);
                }
                else if (dmg == collision.gameObject.transform.GetComponent<gogogo>().dmg)
                {
                    Destroy(gameObject);
                    Destroy(collision.gameObject);
                    
                }
            }
        }catch { }
    }
}
