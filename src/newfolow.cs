using UnityEngine;

public class newfolow : MonoBehaviour
{
    public GameObject trgt;

    Transform target;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        // trgt must be set in the inspector; Update reads target every frame.
        try
        {
            target = trgt.transform;
        }
        catch
        {

        }
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
    }
    
}
