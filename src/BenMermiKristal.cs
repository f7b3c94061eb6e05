/*
 * A slower homing projectile (800) lives 5 s and re-aims toward hedef at most every 0.05 s. On
 * hitting a "Dusman" object it spawns a hit effect near it, subtracts power from its live_strong,
 * calls its Salla and destroys itself.
 */
using UnityEngine;

public class BenMermiKristal : MonoBehaviour {

    public Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    string hedefAdi;
    Rigidbody2D rb;    public float power = 10;
    public float faster= 800;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 5);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(), "kristal");
    }

    void FixedUpdate()
    {
        if (detatimeKontrolu > 0.05 && hedef != null)
        {
            // Re-aiming needs two things: the target has moved since the last turn, and the held
            // Transform still has the name recorded in Start. If the name differs, the projectile
            // keeps flying straight.
            if (eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.name)
            {
                Vector3 diff = hedef.transform.position - transform.position;
                float atan = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(atan, Vector3.forward);
                eskiPozisyonu = hedef.transform.position;
            }

            detatimeKontrolu = 0;
        }
        detatimeKontrolu += Time.deltaTime;
        // The velocity is reassigned every step, so only the current rotation sets the direction;
        // 800 × 0.02 gives 16 units per second.
        rb.velocity = transform.right * faster * Time.deltaTime;
    }
      void OnTriggerEnter2D(Collider2D collision)
     {
         if(collision.gameObject.tag == "Dusman")
         {
             GameObject diePrefab = Resources.Load("dusman/patlama/mermi0_patlama") as GameObject;
             // The effect lands within ±0.4 horizontally and ±0.2 vertically of the enemy's
             // position.
             float x = Random.Range(collision.transform.position.x - 0.4f, collision.transform.position.x + 0.4f);
             float y = Random.Range(collision.transform.position.y - 0.2f, collision.transform.position.y + 0.2f);
             Vector3 dyePos = new Vector3(x,y);
             GameObject die = Instantiate(diePrefab, dyePos, Quaternion.identity);
             die.transform.parent = collision.gameObject.transform;
             // The enemy must carry dusman_kat_deneme, which is read once for the damage and again
             // for Salla.
             collision.gameObject.GetComponent<dusman_kat_deneme>().live_strong -= power;
             collision.gameObject.GetComponent<dusman_kat_deneme>().Salla();
             this.KendiniYoket();
         }
     }
     void KendiniYoket()
     {
         Destroy(gameObject);
     }
}
