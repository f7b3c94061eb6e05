/*
 * Homing enemy bullet that turns toward hedef at most about every 0.05 s while the target moves
 * and keeps its Start-time name. It flies along its right axis via its Rigidbody2D. On a trigger
 * hit with an object tagged Ben, it places the mermi4_electric effect exactly on that object,
 * subtracts power from its live_strong and destroys itself. A 5 s Invoke destroys it otherwise.
 */
using UnityEngine;

public class DusmanMermiElektrik : MonoBehaviour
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
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.transform.name;
    }


    void FixedUpdate()
    {
        // The counter gates aiming; after an aim it resets to zero and then gains this step's time
        // below.
        if (detatimeKontrolu > 0.05f && hedef != null)
        {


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

        // 500 * 0.02 = 10 units per second at a 0.02 s fixed step.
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
                // Unlike the random spot used by the other bullets, the effect here sits at the
                // hit object's own position and is parented to it.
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
