/*
 * Moves a homing projectile toward the Transform in hedef and damages the first object tagged
 * "Dusman" that it touches. Start caches the target's position and name and destroys the
 * projectile after 5 seconds. FixedUpdate re-aims the projectile when the target moves and drives
 * the body along its facing. On a hit it spawns an effect, lowers live_strong and destroys itself.
 */
using UnityEngine;

public class BenMermi_elektrik : MonoBehaviour
{
    public Transform hedef;
    private Vector3 eskiPozisyonu;
    private float detatimeKontrolu;
    private Rigidbody2D rb;
    private string hedefAdi;
    public float power = 10f;
    public float faster = 500;

    /// <summary>
    /// hedef must be assigned before Start runs, because its position and name are read here to
    /// seed the change check in FixedUpdate.
    /// </summary>
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 5f);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
    }

    void FixedUpdate()
    {
        // Unity treats a destroyed target as null, so the projectile then keeps its last heading.
        // With a 0.02 s fixed step the timer passes 0.05 on every third step, which limits how
        // often it re-aims.
        if (detatimeKontrolu > 0.05f && hedef != null)
        {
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

        // With faster at 500 and a 0.02 s step, the speed is 500 × 0.02 = 10 units per second
        // along transform.right.
        rb.velocity = transform.right * faster * Time.deltaTime;//ilerle
    }

    private void OnTriggerEnter2D(Collider2D collision)//çarpıştığı objeyi belirleme
    {
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/mermi4_electric");
            float x = Random.Range(transform.position.x - 0.4f, transform.position.x - 0.3f);
            float y = Random.Range(transform.position.y - 0.01f, transform.position.y + 0.01f);
            Vector3 pos = collision.gameObject.transform.position;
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
