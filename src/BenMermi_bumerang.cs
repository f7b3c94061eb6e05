/*
 * Boomerang shot that homes on hedef. Start caches the target's position and name. FixedUpdate
 * turns the body toward the target when it has moved and still carries that name, and the velocity
 * follows the new heading. Touching a "Dusman" object takes power from its live_strong, leaves a
 * parented effect and removes the shot; otherwise the shot destroys itself after 5 s.
 */
using UnityEngine;

public class BenMermi_bumerang : MonoBehaviour
{
    public Transform hedef;
    public float power = 10f;
    public float faster = 900f;
    Vector3 eskiPozisyonu;
    private float detatimeKontrolu;
    string hedefAdi;
    private Rigidbody2D rb;

	// Start is called before the first frame update
	void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 5f);
		// hedef must be assigned before Start runs, since it is read here without a null check.
		eskiPozisyonu = hedef.transform.position;
		hedefAdi = hedef.transform.name;

        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(), "bumerang_mermi");
    }

	void FixedUpdate()
	{
        if (detatimeKontrolu > 0.05f && hedef != null)
        {
            // Requiring the cached name stops steering once hedef's name changes. An unmoved
            // target skips the turn and leaves eskiPozisyonu unchanged.
            if (eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.name)
            {
                Vector3 diff = hedef.transform.position - transform.position;
                // For example, a target straight above gives diff (0, 1) and an Atan2 result of 90
                // degrees, so transform.right points up.
                float rotZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(rotZ, Vector3.forward);

                eskiPozisyonu = hedef.transform.position;
            }
            detatimeKontrolu = 0f;
        }
        detatimeKontrolu = detatimeKontrolu + Time.deltaTime;
        // Reset every physics step; with a 0.02 s step, faster 900 gives 900 * 0.02 = 18 units/s.
        rb.velocity = transform.right * faster * Time.deltaTime;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject hasar = (GameObject)Resources.Load("dusman/patlama/bumerangmermi");
            float X = Random.Range(collision.transform.position.x - .4f, collision.transform.position.x + .4f);
            float Y = Random.Range(collision.transform.position.y - .2f, collision.transform.position.y + .2f);
            Vector3 position = new Vector3(X, Y);
            GameObject h = Instantiate(hasar, position, Quaternion.identity);
            h.transform.parent = collision.gameObject.transform;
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
