/*
 * Flies a projectile toward hedef and re-aims it while the target moves. When it touches an object
 * tagged "Dusman", it spawns a laser hit effect near that object, subtracts power from
 * live_strong, calls Salla and destroys itself. Start plays the "lazer_mermi" sound through
 * SoundManager on the object's own AudioSource and limits the lifetime to 5 seconds.
 */
using UnityEngine;

public class BenMermi_laser : MonoBehaviour
{
    public Transform hedef;
    private Vector3 eskiPozisyonu;
    private float detatimeKontrolu;
    private string hedefAdi;
    public float power = 10f;
    public float faster = 600;
    private Rigidbody2D rb;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 5f);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;    
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(),"lazer_mermi");
    }

    void FixedUpdate()
    {
        if (detatimeKontrolu > 0.05f && hedef != null)
        {
            // No turn happens if the target has not moved since the last check, or if its name no
            // longer matches the one cached in Start.
            if (eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.name) //hedeflenen cisim yer değiştirdiyse dönüşü gerçekleştir
            {
                Vector3 diff = hedef.transform.position - transform.position;//hedefe gitme
                // Atan2 returns the heading in degrees, so rotating about Z points transform.right
                // at the target; a target directly above gives 90.
                float hesapla = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(hesapla, Vector3.forward);
                eskiPozisyonu = hedef.transform.position;
            }
            detatimeKontrolu = 0;//zamanlayıcb sıfırla
        }

        detatimeKontrolu += Time.deltaTime;//zamanlayıcı başlat

        // With faster at 600 and a 0.02 s fixed step, the speed is 12 units per second.
        rb.velocity = transform.right * faster * Time.deltaTime;//ilerle                                                             
    }

    private void OnTriggerEnter2D(Collider2D collision)//çarpıştığı objeyi belirleme
    {
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/lasermermi");
            // The effect lands at a random point within 0.4 horizontally and 0.2 vertically of the
            // enemy, with z set to 0. It is parented to the enemy so it moves with it.
            float x = Random.Range(collision.transform.position.x - 0.4f, collision.transform.position.x + 0.4f);
            float y = Random.Range(collision.transform.position.y - 0.2f, collision.transform.position.y + 0.2f);
            Vector3 pos = new Vector3(x, y);
            GameObject go = Instantiate(patlama, pos, Quaternion.identity);
            go.transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponent<dusman_kat_deneme>().live_strong -= power;
            collision.gameObject.GetComponent<dusman_kat_deneme>().Salla();
            Destroy(gameObject);
        }
    }
    // yok etme randevusu
    void KendiniYoket()
    {
        Destroy(gameObject);
    }
}
