/*
 * Steers an enemy bullet toward the hedef Transform and damages what it hits. Start caches the
 * target's position and name. FixedUpdate re-aims about every 0.05 s and pushes the Rigidbody2D
 * along the bullet's right axis. A trigger hit on an object tagged Ben spawns the electric effect
 * there, subtracts power from its kat_deneme.live_strong and destroys the bullet, as the 5 s
 * Invoke also does.
 */
using UnityEngine;

public class DusmanMermi4 : MonoBehaviour
{
    public UnityEngine.Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    public float power = 10;
    Rigidbody2D rb;
    private string hedefAdi;
    public float faster = 500;

    void Start()
    {
        
        rb = GetComponent<Rigidbody2D>();
       Invoke("KendiniYoket", 5);
        // hedef must be assigned before Start runs, because its position and name are read here.
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.transform.name;
    }


    void FixedUpdate()
    {
        if (detatimeKontrolu > 0.05f && hedef != null)
        {


            // Re-aims only when the target has moved and still carries the name captured in Start.
            if (eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.transform.name)
            {
                Vector3 diff = hedef.transform.position - transform.position;
                float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

                eskiPozisyonu = hedef.transform.position;
            }

            detatimeKontrolu = 0;
        }
        else if (hedef == null)
        {
        }
        detatimeKontrolu += Time.deltaTime;

        // Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s this gives 500 * 0.02
        // = 10 units per second.
        rb.velocity = transform.right * faster * Time.deltaTime;

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ben")
        {
            GameObject go = (GameObject)Resources.Load("dusman/patlama/mermi4_electric");
            float x = Random.Range(transform.position.x - 0.4f, transform.position.x - 0.3f);
            float y = Random.Range(transform.position.y - 0.01f, transform.position.y + 0.01f);
            Vector3 pos = collision.gameObject.transform.position;
            GameObject b = Instantiate(go, pos, Quaternion.identity);
            b.transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponent<kat_deneme>().live_strong -= power;
            Destroy(gameObject);
        }
    }
    void KendiniYoket()
    {
        Destroy(gameObject);
    }

}
