using UnityEngine;

public class MermiAlevTopu : MonoBehaviour
{
    public bool tr;
    Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 7);
    }

    void FixedUpdate()
    {
        // In FixedUpdate deltaTime is the fixed step, so the speed is steady: 200 * 0.02 gives
        // 4 units per second.
        rb.velocity = transform.right * 200 * Time.deltaTime;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only a trigger tagged Dusman stops it, otherwise it lives the full 7 seconds.
        if(collision.gameObject.tag == "Dusman")
        {
            Destroy(this.gameObject);
        }
    }

    void KendiniYoket()
    {
        Destroy(this.gameObject);

    }

}
