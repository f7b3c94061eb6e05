/*
 * A homing projectile with a 3-second lifetime that drives its Rigidbody2D along its local right
 * axis each physics step. About every 0.05 s it turns to face its target whenever the target's
 * position has changed; it has no name check, so it follows whatever object hedef points to. On
 * hitting an object tagged "Ben" it spawns the testeremermi explosion prefab near it and parents
 * it to that object. It then reduces that object's kat_deneme.live_strong by power and destroys
 * itself.
 */
using UnityEngine;

public class DusmanMermiTestere : MonoBehaviour
{
    public Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    string hedefAdi;
    Rigidbody2D rb;

    public float power = 10;
    public float faster = 1000;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        Invoke("KendiniYoket" , 3);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
    }

    void FixedUpdate()
    {
        // With 0.02 s steps the counter reaches 0.06 on every third step after a reset, so turning
        // happens about every 0.06 s.
        if (detatimeKontrolu > 0.05 && hedef != null)
        {
            if (eskiPozisyonu != hedef.transform.position)
            {
                Vector3 direction = hedef.transform.position - transform.position;
                float angle = Mathf.Atan2(direction.y, direction.x) * 57.29578f;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                eskiPozisyonu = hedef.transform.position;
            }
            detatimeKontrolu = 0;
        }
        else
        if (hedef == null)
        {
        }

        detatimeKontrolu += Time.deltaTime;
        // Faster 1000 times the default 0.02 s fixed step gives 20 units per second.
        rb.velocity = transform.right * faster * Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ben")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/testeremermi");
            float randomerX = Random.Range(collision.gameObject.transform.position.x - 0.5f, collision.gameObject.transform.position.x + .5f);
            float randomerY = Random.Range(collision.gameObject.transform.position.y - .3f, collision.gameObject.transform.position.y + .3f);
            Vector3 randomVector = new Vector3(randomerX, randomerY);
            GameObject newBoom = Instantiate(patlama, randomVector, Quaternion.identity);
            newBoom.transform.parent = collision.gameObject.transform;
            // A hit here lowers health without calling Salla, as DusmanMermi0, DusmanMermi4 and
            // DusmanMermiElektrik do.
            collision.gameObject.GetComponent<kat_deneme>().live_strong -= power;
            Destroy(gameObject);
        }
    }

    void KendiniYoket() {
        Destroy(gameObject);
    }

}
