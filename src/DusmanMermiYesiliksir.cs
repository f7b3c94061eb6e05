/*
 * A homing projectile that plays the "yesil_mermi" sound through SoundManager when it spawns and
 * destroys itself after 5 seconds. Each physics step it pushes its Rigidbody2D along its local
 * right axis. About every 0.05 s it turns toward its target if the target has moved and still
 * bears the name captured in Start. Striking an object tagged "Ben" spawns the yesilmermi
 * explosion parented near that object, takes power from its kat_deneme.live_strong, calls Salla
 * and removes the projectile.
 */
using UnityEngine;

public class DusmanMermiYesiliksir : MonoBehaviour
{
    public Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    string hedefAdi;
    Rigidbody2D rb;

    public float power = 10;
    public float faster = 550;

    void Start()
    {
        // Start needs hedef already assigned and an AudioSource on this object.
        rb = GetComponent<Rigidbody2D>();

        Invoke("KendiniYoket" , 5);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;

        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(), "yesil_mermi");
    }

    void FixedUpdate()
    {
        if (detatimeKontrolu > 0.05 && hedef != null)
        {
            if (eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.name)
            {
                Vector3 direction = hedef.transform.position - transform.position;
                float angle = Mathf.Atan2(direction.y, direction.x) * 57.29578f;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                eskiPozisyonu = hedef.transform.position;
            }else
            if (hedef == null)
            {
            }
            detatimeKontrolu = 0;
        }

        detatimeKontrolu += Time.deltaTime;
        // Faster 550 times the 0.02 s default fixed step gives 11 units per second.
        rb.velocity = transform.right * faster * Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ben")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/yesilmermi");
            float randomerX = Random.Range(collision.transform.position.x - 0.4f, collision.transform.position.x + .4f);
            float randomerY = Random.Range(collision.transform.position.y - 0.2f, collision.transform.position.y + .2f);
            Vector3 randomVector = new Vector3(randomerX, randomerY);
            GameObject newPrefab = Instantiate(patlama, randomVector, Quaternion.identity);
            newPrefab.transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponent<kat_deneme>().live_strong -= power;
            collision.gameObject.GetComponent<kat_deneme>().Salla();
            Destroy(gameObject);
        }
    }

    void KendiniYoket() {
        Destroy(gameObject);
    }

}
