/*
 * Large projectile aimed at hedef that periodically turns to face the target and pushes its
 * Rigidbody2D forward on each physics step. Start schedules a 5 s self-destruct, caches hedef's
 * position and name for the comparisons in FixedUpdate, and plays the firing sound through
 * SoundManager. The trigger handler reacts only to objects tagged "Dusman", damaging them and then
 * destroying the shot.
 */
using UnityEngine;

public class BenMermi_buyuktop : MonoBehaviour
{
    public Transform hedef;
    public float power = 10f;
	public float faster = 800f;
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

        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(), "mermi_buyuktop");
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
            detatimeKontrolu = 0f;
        }
        detatimeKontrolu = detatimeKontrolu + Time.deltaTime;
        // faster 800 with a 0.02 s fixed step gives 800 * 0.02 = 16 units/s. The velocity is
        // overwritten on every step.
        rb.velocity = transform.right * faster * Time.deltaTime;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject hasar = (GameObject)Resources.Load("dusman/patlama/buyuktopmermi");
            // The effect lands at a random point up to 0.4 left or right and 0.2 above or below
            // the enemy's position. It is then parented to the enemy so it moves with it.
            float X = Random.Range(collision.transform.position.x - .4f, collision.transform.position.x + .4f);
            float Y = Random.Range(collision.transform.position.y - .2f, collision.transform.position.y + .2f);
            Vector3 position = new Vector3(X, Y);
            GameObject h = Instantiate(hasar, position, Quaternion.identity);
            h.transform.parent = collision.gameObject.transform;
            // This expects the tagged object to carry a dusman_kat_deneme component. Damage
            // subtracts power, which is 10 by default.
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
