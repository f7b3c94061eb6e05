/*
 * Drives a homing projectile toward hedef, turning it whenever the target moves. It damages the
 * first "Dusman" object it touches. Start plays "mor_mermi" and schedules removal after 5 seconds.
 * A hit spawns the purple effect near the enemy, subtracts power, calls Salla and calls
 * KendiniYoket.
 */
using UnityEngine;

public class BenMermi_mor : MonoBehaviour
{
    public Transform hedef;
    private Vector3 eskiPozisyonu;
    private float detatimeKontrolu;
    private string hedefAdi;
    public float power = 10f;
    public float faster = 750;
    private Rigidbody2D rb;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 5f);
        // hedef must already be set here, because its position and name become the reference
        // values for the turn check.
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(), "mor_mermi");
    }

    void FixedUpdate()
    {
        if (detatimeKontrolu > 0.05f && hedef != null)
        {
            // The turn needs both a new target position and a name that still matches the one
            // captured in Start.
            if(eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.name) //hedeflenen cisim yer değiştirdiyse dönüşü gerçekleştir
            {
                Vector3 diff = hedef.transform.position - transform.position;//hedefe gitme
                float hesapla = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(hesapla, Vector3.forward);
                eskiPozisyonu = hedef.transform.position;
            }
            detatimeKontrolu = 0;//zamanlayıcb sıfırla
        }
        detatimeKontrolu += Time.deltaTime;//zamanlayıcı başlat

        // faster 750 × 0.02 s step = 15 units per second along the current facing.
        rb.velocity = transform.right * faster * Time.deltaTime;//ilerle
    }

    private void OnTriggerEnter2D(Collider2D collision)//çarpıştığı objeyi belirleme
    {
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/mormermi");
            // The effect position is random within ±0.4 in x and ±0.2 in y of the enemy, with z
            // set to 0.
            float x = Random.Range(collision.transform.position.x - 0.4f, collision.transform.position.x + 0.4f);
            float y = Random.Range(collision.transform.position.y - 0.2f, collision.transform.position.y + 0.2f);
            Vector3 pos = new Vector3(x, y);
            GameObject go = Instantiate(patlama, pos, Quaternion.identity);
            go.transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponent<dusman_kat_deneme>().live_strong -= power;
            collision.gameObject.GetComponent<dusman_kat_deneme>().Salla();
            // Destroys the projectile through the same method the 5-second Invoke uses.
            KendiniYoket();
        }
    }
    // yok etme randevusu
    void KendiniYoket()
    {
        Destroy(gameObject);
    }
}
