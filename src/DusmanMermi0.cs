/*
 * Moves an enemy bullet that homes on hedef and damages the first object tagged Ben it touches. It
 * destroys itself on a hit or after 3 seconds.
 */
using UnityEngine;

public class DusmanMermi0 : MonoBehaviour
{
    public float power=10;
    public float faster = 1000;
    public Transform hedef;
    private Rigidbody2D rb;

    private Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    string hedefAdi;
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 3);
        // hedef must be set before Start runs, since its position and name are read here.
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
    }

    private void FixedUpdate()
    {
        if (detatimeKontrolu> 0.05 && hedef != null)
        {
            // It re-aims only when the target has moved and still carries the name it had at
            // spawn; otherwise it keeps flying straight.
            if (eskiPozisyonu !=hedef.transform.position && hedefAdi==hedef.transform.name)
            {
                //Hareket eden objenin konturunu hedef ile eşitleme
                Vector3 diff = hedef.transform.position - transform.position;
                float sonuc = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(sonuc, Vector3.forward); //Hareket edilen kendisi hareket ettirilen kendisi
                eskiPozisyonu = hedef.transform.position;
            }
            detatimeKontrolu = 0;
        }


        detatimeKontrolu += Time.deltaTime;
        // In FixedUpdate, deltaTime is the fixed step, so with 0.02 s the speed is 1000 * 0.02 =
        // 20 units per second along the bullet's facing.
        rb.velocity = transform.right * faster * Time.deltaTime;

       
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag=="Ben")
        {
            //Patlama yerini belirt.
            GameObject effect = (GameObject)Resources.Load("dusman/patlama/mermi0_patlama");
            // The explosion lands at a random point within 0.5 horizontally and 0.3 vertically of
            // the hit object's position.
            var x = Random.Range(collision.gameObject.transform.position.x - 0.5f, collision.gameObject.transform.position.x + 0.5f);
            var y = Random.Range(collision.gameObject.transform.position.y - 0.3f, collision.gameObject.transform.position.y + 0.3f);
            Vector3 pos = new Vector3(x, y);

            var effeckt = Instantiate(effect, pos, Quaternion.identity);
            // The explosion follows the hit object, which must carry kat_deneme or the health line
            // below throws.
            effeckt.transform.parent= collision.gameObject.transform;

            collision.gameObject.GetComponent<kat_deneme>().live_strong -= this.power;
            Destroy(gameObject);   
        }

    }

    void KendiniYoket()
    {
        Destroy(gameObject);
    }
}
