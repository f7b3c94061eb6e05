/*
 * Homing enemy bullet that re-aims at hedef on a short timer and travels along its right axis at a
 * speed set by faster. Start must run with hedef assigned, since it reads the target's position
 * and name and schedules destruction after 5 s. A trigger contact with an object tagged Ben spawns
 * buyuktopmermi near that object, parents the effect to it, lowers its live_strong by power, calls
 * Salla and removes the bullet.
 */
using UnityEngine;

public class DusmanMermiBuyuktop : MonoBehaviour
{
    public UnityEngine.Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    public float power = 10;
    private string hedefAdi;
    Rigidbody2D rb;
    public float faster = 800;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
       Invoke("KendiniYoket", 5);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.transform.name;
    }
    void FixedUpdate()
    {



        // The counter must exceed 0.05 s, so at a 0.02 s fixed step aiming happens every third
        // step.
        if (detatimeKontrolu > 0.05f && hedef != null)
        {

            if (eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.transform.name)
            {

                Vector3 diff = hedef.transform.position - transform.position;
                float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

                eskiPozisyonu = hedef.transform.position;
            }
            else if (hedef == null)
            {
            }

            detatimeKontrolu = 0;
        }
        detatimeKontrolu += Time.deltaTime;

        // 800 * 0.02 = 16 units per second at a 0.02 s fixed step, because Time.deltaTime returns
        // the fixed step inside FixedUpdate.
        rb.velocity = transform.right * faster * Time.deltaTime;

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ben" )
        {
                GameObject go = (GameObject)Resources.Load("dusman/patlama/buyuktopmermi");

                float x = Random.Range(collision.transform.position.x - 0.4f, collision.transform.position.x + 0.4f);
                float y = Random.Range(collision.transform.position.y - 0.2f, collision.transform.position.y + 0.2f);

                Vector3 pos = new Vector3(x, y);

                GameObject b = Instantiate(go, pos, Quaternion.identity);
                b.transform.parent = collision.gameObject.transform;
                // power comes straight off live_strong; with the default 10, a value of 50 drops
                // to 40.
                collision.gameObject.GetComponent<kat_deneme>().live_strong -= power;
                collision.gameObject.GetComponent<kat_deneme>().Salla();
                Destroy(gameObject);
            
        }
    }
    void KendiniYoket()
    {
        Destroy(gameObject);
    }

}
