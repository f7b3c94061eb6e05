/*
 * Ice projectile following the same homing and hit flow as the other shots, with faster set to
 * 1000 and its own sound and explosion prefab. FixedUpdate turns toward hedef only after more than
 * 0.05 s has built up and the target has moved, then sets the velocity along transform.right.
 * OnTriggerEnter2D handles only "Dusman" objects and deletes the shot on a hit.
 */
using UnityEngine;

public class BenMermi_buz : MonoBehaviour
{
    public Transform hedef;
    public float power = 10f;
	public float faster = 1000f;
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
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(), "buz_mermi");
    }

	void FixedUpdate()
	{
        if (detatimeKontrolu > 0.05f && hedef != null)
        {
            if (eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.name)
            {
                Vector3 diff = hedef.transform.position - transform.position;
                float rotZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(rotZ, Vector3.forward);

                eskiPozisyonu = hedef.transform.position;
            }
            // The timer resets whenever the check runs, even if no turn happened, so a still
            // target is rechecked on the same cadence.
            detatimeKontrolu = 0f;
        }
        detatimeKontrolu = detatimeKontrolu + Time.deltaTime;
        // 1000 at a 0.02 s fixed step gives 20 units/s, the highest speed among these shots.
        rb.velocity = transform.right * faster * Time.deltaTime;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
        if (collision.gameObject.tag == "Dusman")
        {
            // The path is relative to a Resources folder. A new effect instance is created on each
            // hit.
            GameObject hasar = (GameObject)Resources.Load("dusman/patlama/mermi_buz_patlama");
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
