using UnityEngine;
using UnityEngine.SocialPlatforms;

public class monster_gogogo : MonoBehaviour
{
    public float dmg;
    public float speed;
    public Camera cmr;
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        {
            // transform.up is passed in self space, so its rotation counts twice; shooters halve
            // the spawn angle to match.
            transform.Translate(transform.up * speed * Time.deltaTime);

        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 10) /* player */
        {
            collision.gameObject.GetComponent<controller>().HP -= dmg;
            return;
        }

        // The larger dmg survives with the difference, e.g. 10 against 4 leaves this bullet at 6;
        // equal values remove both.
        if (collision.gameObject.layer == 8) /* player bullet | delo bullet*/
        {
            if (dmg > collision.gameObject.GetComponent<gogogo>().dmg)
            {
                dmg -= collision.gameObject.GetComponent<gogogo>().dmg;
                Destroy(collision.gameObject);
            }
            else if (dmg < collision.gameObject.GetComponent<gogogo>().dmg)
            {
                collision.gameObject.GetComponent<gogogo>().dmg -= dmg;
                Destroy(gameObject);
            }
            else if (dmg == collision.gameObject.GetComponent<gogogo>().dmg)
            {
                Destroy(collision.gameObject);
                Destroy(gameObject);
            }
        }
        else
        if(collision.gameObject.layer == 12) /* fire bullet */
        {
            Destroy(gameObject);
        }
    }
    public void GAMEOVER()
    {
        Destroy(this.gameObject);
    }
}
