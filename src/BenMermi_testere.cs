/*
 * Fires a fast homing saw blade at hedef. It turns toward the target whenever the target moves and
 * damages the first "Dusman" object it touches. Start plays "mermi_testere" and limits the
 * lifetime to 3 seconds. A hit spawns the saw effect near the enemy, subtracts power from
 * live_strong and destroys the blade, without calling Salla.
 */
using UnityEngine;

public class BenMermi_testere : MonoBehaviour
{
    public Transform hedef;
    private Vector3 eskiPozisyonu;
    private float detatimeKontrolu;
    private string hedefAdi;
    public float power = 10f;
    public float faster = 1000;
    private Rigidbody2D rb;

    private void Start()
    {
        // hedef must be assigned before this runs, because its position is read as the starting
        // reference.
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 3f);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(), "mermi_testere");
    }

    void FixedUpdate()
    {
        if (detatimeKontrolu > 0.05f && hedef != null)
        {
            // No name check is made, so any movement of hedef triggers a turn.
            if (eskiPozisyonu != hedef.transform.position) //hedeflenen cisim yer değiştirdiyse dönüşü gerçekleştir
            {
                Vector3 diff = hedef.transform.position - transform.position;//hedefe gitme
                float hesapla = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(hesapla, Vector3.forward);
                eskiPozisyonu = hedef.transform.position;
            }
            detatimeKontrolu = 0;//zamanlayıcb sıfırla
        }
        detatimeKontrolu += Time.deltaTime;//zamanlayıcı başlat

        // faster 1000 × 0.02 s step = 20 units per second, the highest default among these
        // projectiles.
        rb.velocity = transform.right * faster * Time.deltaTime;//ilerle
    }

    private void OnTriggerEnter2D(Collider2D collision)//çarpıştığı objeyi belirleme
    {
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/testeremermi");
            // The effect is placed within ±0.5 in x and ±0.3 in y of the enemy, with z set to 0,
            // and is parented to it.
            float x = Random.Range(collision.gameObject.transform.position.x - 0.5f, collision.gameObject.transform.position.x + 0.5f);
            float y = Random.Range(collision.gameObject.transform.position.y - 0.3f, collision.gameObject.transform.position.y + 0.3f);
            Vector3 pos = new Vector3(x, y);
            GameObject go = Instantiate(patlama, pos, Quaternion.identity);
            go.transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponent<dusman_kat_deneme>().live_strong -= power;
            Destroy(gameObject);
        }
    }
    // yok etme randevusu
    void KendiniYoket()
    {
        Destroy(gameObject);
    }
}
