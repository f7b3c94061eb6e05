/*
 * Drives a homing projectile toward hedef. hedef must be assigned before Start, which reads its
 * position and name and calls SoundManager.Instance.Cal with "yesil_mermi". FixedUpdate re-aims
 * roughly every 0.05 seconds and sets the velocity along the object's right axis on every step.
 * The projectile destroys itself after 5 seconds, or when it hits a "Dusman"-tagged collider,
 * where it spawns an effect, subtracts power from live_strong and calls Salla.
 */
using UnityEngine;

public class BenMermi_yesiliksir : MonoBehaviour {

    public Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    string hedefAdi;
    Rigidbody2D rb;
    public float power = 10;
    public float faster = 550.0f;
    void Start () {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 5);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(),"yesil_mermi");
    }
	
	void FixedUpdate () {
            if (detatimeKontrolu > 0.05 && hedef != null)
            {
                // Re-aiming happens only if the target moved since the last aim and still has the
                // name captured in Start. Otherwise the current heading is kept.
                if (eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.name)
                {
                    Vector3 direction = hedef.transform.position - transform.position;
                    // Atan2 gives the direction's angle, so rotating about Z points the right axis
                    // at the target. For example, a direction of (1,1) gives 45 degrees.
                    float rotZ = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.AngleAxis(rotZ, Vector3.forward);
                    eskiPozisyonu = hedef.transform.position;
                }
                detatimeKontrolu = 0;
            }
            detatimeKontrolu += Time.deltaTime;
            // Inside FixedUpdate, deltaTime is the fixed step, so faster 550 with a 0.02 step
            // gives a speed of 11 units per second.
            rb.velocity = transform.right * faster * Time.deltaTime;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/yesilmermi");
           
            // The effect lands at a random point within ±0.4 in x and ±0.2 in y of the hit
            // object's position.
            float rndomX = Random.Range(collision.transform.position.x - 0.4f, collision.transform.position.x + 0.4f);
            float rndomy= Random.Range(collision.transform.position.y - 0.2f, collision.transform.position.y + 0.2f);
            Vector3 pos = new Vector3(rndomX,rndomy);
            GameObject go = Instantiate(patlama,pos,Quaternion.identity);
            go.transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponent<dusman_kat_deneme>().live_strong -= power;
            collision.gameObject.GetComponent<dusman_kat_deneme>().Salla();
            Destroy(this.gameObject);
        }
    }
    private void KendiniYoket()
    {
        Destroy(this.gameObject);
    }
}
