/*
 * A homing rocket that lives at most 5 seconds and moves each physics step along its local right
 * axis. Roughly every 0.05 s it turns to face its target, if the target has moved and still
 * carries the name recorded in Start. On touching an object tagged "Ben" it places an explosion at
 * a random spot near that object and parents it there. It then takes power off
 * kat_deneme.live_strong, calls Salla and destroys itself.
 */
using UnityEngine;

public class DusmanMermiRoket : MonoBehaviour
{
    public Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    Rigidbody2D rb;
    GameMenager gm;
    string hedefAdi;

    public float power = 10;
    public float faster = 800;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        
        // Invoke finds KendiniYoket by its string name, so renaming the method silently drops the
        // 5-second timeout.
        Invoke("KendiniYoket" , 5);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
    }

    void FixedUpdate()
    {
        if (detatimeKontrolu > 0.05  && hedef!=null)
        {
            if (eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.name)
            {
                Vector3 direction = hedef.transform.position - transform.position;
                float angle = Mathf.Atan2(direction.y, direction.x) * 57.29578f;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                eskiPozisyonu = hedef.transform.position;
            }
            detatimeKontrolu = 0;
        }
        else if(hedef == null)
        {
        }

        detatimeKontrolu += Time.deltaTime;
        // With faster 800 and the default 0.02 s fixed step, the rocket travels 16 units per
        // second.
        rb.velocity = transform.right * faster * Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ben")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/roket_patlama");
            // The explosion spreads ±0.5 x and ±0.3 y, as in DusmanMermi0 and DusmanMermiTestere.
            float randomerX = Random.Range(collision.gameObject.transform.position.x - 0.5f, collision.gameObject.transform.position.x + .5f);
            float randomerY = Random.Range(collision.gameObject.transform.position.y - .3f, collision.gameObject.transform.position.y + .3f);
            Vector3 randomVector = new Vector3(randomerX, randomerY);
            GameObject newBoom = Instantiate(patlama, randomVector, Quaternion.identity);
            newBoom.transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponent<kat_deneme>().live_strong -= power;
            collision.gameObject.GetComponent<kat_deneme>().Salla();
            Destroy(gameObject);
        }
    }

    void KendiniYoket() {
        Destroy(gameObject);
    }

}
