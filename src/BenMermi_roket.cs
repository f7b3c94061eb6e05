/*
 * Guides a rocket toward hedef. FixedUpdate turns it when the target moves and keeps the name it
 * had at launch, and sets its velocity every physics step. On touching a "Dusman" object it spawns
 * a rocket blast near the enemy, lowers live_strong, calls Salla and destroys itself. Start plays
 * "roket" and limits the lifetime to 5 seconds.
 */
using UnityEngine;

public class BenMermi_roket : MonoBehaviour
{
    public Transform hedef;
    private Vector3 eskiPozisyonu;
    private float detatimeKontrolu;
    private Rigidbody2D rb;
    public float power = 10f;
    public float faster = 800;
    GameMenager gm;
    private string hedefAdi;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 5f);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(), "roket");
    }


    void FixedUpdate()
    {
        // Once the target is destroyed, Unity's null comparison is true, so the rocket keeps
        // flying in a straight line on its last heading.
        if (detatimeKontrolu > 0.05f && hedef != null)
        {
            if(eskiPozisyonu != hedef.transform.position && hedefAdi == hedef.transform.name) //hedeflenen cisim yer değiştirdiyse dönüşü gerçekleştir
            {
                Vector3 diff = hedef.transform.position - transform.position;//hedefe gitme
                // The target's offset is converted to a Z angle in degrees, e.g. a target to the
                // left gives 180, so transform.right faces the target.
                float hesapla = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(hesapla, Vector3.forward);
                eskiPozisyonu = hedef.transform.position;
            }
            detatimeKontrolu = 0;//zamanlayıcb sıfırla
        }
        detatimeKontrolu += Time.deltaTime;//zamanlayıcı başlat

        // With faster at 800 and a 0.02 s fixed step, the speed is 16 units per second.
        rb.velocity = transform.right * faster * Time.deltaTime;//ilerle
    }

    private void OnTriggerEnter2D(Collider2D collision)//çarpıştığı objeyi belirleme
    {
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/roket_patlama");
            // The blast lands within ±0.5 in x and ±0.3 in y of the enemy, with z set to 0, and is
            // parented to the enemy.
            float x = Random.Range(collision.gameObject.transform.position.x - 0.5f, collision.gameObject.transform.position.x + 0.5f);
            float y = Random.Range(collision.gameObject.transform.position.y - 0.3f, collision.gameObject.transform.position.y + 0.3f);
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
