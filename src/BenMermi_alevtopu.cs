/*
 * Steers a projectile toward the Transform hedef and damages the first object tagged "Dusman" that
 * it touches. FixedUpdate re-aims at most every 0.05 s and drives the Rigidbody2D along
 * transform.right. A hit spawns an effect, lowers the enemy's live_strong by power and destroys
 * the shot; if nothing is hit, an Invoke destroys it after 5 s.
 */
using UnityEngine;

public class BenMermi_alevtopu : MonoBehaviour
{
    public Transform hedef;
    public float power = 10f;
    public float faster = 650f;
    Vector3 eskiPozisyonu;
    private float detatimeKontrolu;
    string hedefAdi;
    private Rigidbody2D rb;

	// Start is called before the first frame update
	void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 5f);
		eskiPozisyonu = hedef.transform.position;
		hedefAdi = hedef.transform.name;
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(), "mermi_alevtopu");
    }

	void FixedUpdate()
	{
        // With a 0.02 s step the timer reads 0.02, 0.04 and 0.06, passing 0.05 on the third step,
        // so aiming is checked about every 0.06 s. Once hedef is destroyed, the null test fails
        // and the shot keeps its last heading.
        if (detatimeKontrolu > 0.05f && hedef != null)
        {
            if (eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.name)
            {
                Vector3 diff = hedef.transform.position - transform.position;
                float rotZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(rotZ, Vector3.forward);

                eskiPozisyonu = hedef.transform.position;
            }
            detatimeKontrolu = 0f;
        }
        detatimeKontrolu = detatimeKontrolu + Time.deltaTime;
        // In FixedUpdate, Time.deltaTime is the fixed step, so faster 650 at 0.02 s gives 13
        // units/s, reapplied on every step.
        rb.velocity = transform.right * faster * Time.deltaTime;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject hasar = (GameObject)Resources.Load("dusman/patlama/alevtopu_patlama");
            float X = Random.Range(collision.transform.position.x - .4f, collision.transform.position.x + .4f);
            float Y = Random.Range(collision.transform.position.y - .2f, collision.transform.position.y + .2f);
            Vector3 position = new Vector3(X, Y);
            GameObject h = Instantiate(hasar, position, Quaternion.identity);
            h.transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponent<dusman_kat_deneme>().live_strong -= power;
            collision.gameObject.GetComponent<dusman_kat_deneme>().Salla();

            KendiniYoket();
        }
	}
    private void KendiniYoket()
    {
        Destroy(this.gameObject);
    }
}
