using UnityEngine;

public class Mermi2 : MonoBehaviour
{
    public bool tr;
    Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Destroyed after 7 seconds even if it hits nothing.
        Invoke("KendiniYoket", 7);
    }

    // Update is called once per frame
    void Update()
    {
        // Multiplying a velocity by deltaTime makes the speed depend on frame rate: at 60 fps it
        // is about 8.3 units per second.
        rb.velocity = transform.right * 500 * Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only colliders tagged Ben stop it; other hits pass through.
        if(collision.gameObject.tag == "Ben")
        {
            Destroy(this.gameObject);
        }
    }

    void KendiniYoket()
    {
        Destroy(this.gameObject);
    }
}
