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

    void FixedUpdate()
    {
        // In FixedUpdate deltaTime is the fixed step, so the speed is steady: 500 * 0.02 gives
        // 10 units per second.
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
