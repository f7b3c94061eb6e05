/*
 * A homing projectile. Start schedules self-destruction after 5 seconds and records the target's
 * position and name, and each physics step sets the velocity along the object's local right axis.
 * About every 0.05 s it re-aims, but only if the target moved and still has the name recorded in
 * Start. Hitting an object tagged "Ben" spawns a parented explosion near it, subtracts power from
 * its kat_deneme.live_strong, calls Salla and destroys the projectile.
 */
using UnityEngine;

public class DusmanMermiMor : MonoBehaviour
{
    public Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    string hedefAdi;
    Rigidbody2D rb;

    public float faster = 750;

    public float power = 10;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        Invoke("KendiniYoket", 5);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
    }

    void FixedUpdate()
    {
        if (detatimeKontrolu > 0.05 && hedef != null)
        {
            if (eskiPozisyonu != hedef.transform.position && hedefAdi==hedef.transform.name)
            {
                Vector3 direction = hedef.transform.position - transform.position;
                float angle = Mathf.Atan2(direction.y, direction.x) * 57.29578f;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                eskiPozisyonu = hedef.transform.position;
            }
            detatimeKontrolu = 0;
        }else 
        if (hedef==null){
        }

        detatimeKontrolu += Time.deltaTime;
        // Time.deltaTime here is the fixed step, so faster 750 at the default 0.02 s gives 15
        // units per second.
        rb.velocity = transform.right * faster * Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ben")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/mormermi");
            float randomerX = Random.Range(collision.transform.position.x - 0.4f, collision.transform.position.x + .4f);
            float randomerY = Random.Range(collision.transform.position.y - 0.2f, collision.transform.position.y + .2f);
            Vector3 randomVector = new Vector3(randomerX, randomerY);
            GameObject newPrefab = Instantiate(patlama, randomVector, Quaternion.identity);
            newPrefab.transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponent<kat_deneme>().live_strong -= power;
            collision.gameObject.GetComponent<kat_deneme>().Salla();
            KendiniYoket();
        }
    }

    void KendiniYoket() {
        Destroy(gameObject);
    }
}
