/*
 * A homing projectile flies along its local right axis and turns toward hedef when the target
 * moves, checking at most every 0.05 s. Start caches the body and target position and schedules
 * self-destruction after 3 s. Touching an object tagged "Dusman" spawns a hit effect there,
 * subtracts power from its live_strong and destroys the projectile.
 */
using UnityEngine;

public class BenMermi0 : MonoBehaviour
{
    public Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    string hedefAdi;
    Rigidbody2D rb;    public float power = 10;
    public float faster= 1000;
    
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 3);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(), "mermi0");
    }
	
    void FixedUpdate ()
    {
        // The timer gates re-aiming: with a 0.02 s physics step it passes 0.05 on every third step
        // (0.02, 0.04, 0.06). Once hedef is gone, the projectile keeps its last heading.
        if(detatimeKontrolu > 0.05 && hedef != null)
        {
            if (eskiPozisyonu != hedef.transform.position)
            {
                Vector3 diff = hedef.transform.position - transform.position;
                float atan = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(atan, Vector3.forward);
                eskiPozisyonu = hedef.transform.position;
            }

            detatimeKontrolu = 0;
        }
        detatimeKontrolu += Time.deltaTime;
        // Inside FixedUpdate deltaTime is the fixed step, so the speed is faster times the step;
        // 1000 × 0.02 gives 20 units per second.
        rb.velocity = transform.right * faster * Time.deltaTime;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Dusman")
        {
            GameObject diePrefab = Resources.Load("dusman/patlama/mermi0_patlama") as GameObject;
            float x = Random.Range(collision.gameObject.transform.position.x - 0.5f, collision.gameObject.transform.position.x + 0.5f);
            float y = Random.Range(collision.gameObject.transform.position.y - 0.3f, collision.gameObject.transform.position.y + 0.3f);
            Vector3 dyePos = new Vector3(x, y);
            GameObject die = Instantiate(diePrefab, dyePos, Quaternion.identity);
            // Parenting the effect to the enemy makes it follow the enemy.
            die.transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponent<dusman_kat_deneme>().live_strong -= power;
            Destroy(gameObject);
        }
    }
    void KendiniYoket()
    {
       Destroy(gameObject);
    }
}
