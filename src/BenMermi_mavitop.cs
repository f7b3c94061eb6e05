/*
 * Sends a projectile along a curved LeanTween path that ends just left of hedef, and damages the
 * first "Dusman" object it touches. Start first adds to the duration in spead based on the
 * vertical gap, then builds a four-point path from DengeleFinish and DengeleStart. FixedUpdate
 * only turns the projectile toward a moving target and sets no velocity. A hit spawns an effect,
 * lowers live_strong, calls Salla and destroys the projectile; otherwise it is destroyed after 3
 * seconds.
 */
using UnityEngine;

public class BenMermi_mavitop : MonoBehaviour
{
    public Transform hedef;
    private Vector3 eskiPozisyonu;
    private float detatimeKontrolu;
    private string hedefAdi;
    public float power = 10f;
    public float spead = 1f;
    public GameObject patlamaSesi;
    private Rigidbody2D rb;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 3f);
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
        // TimeHesapla must run before LeanTween.move, which uses spead as the tween duration in
        // seconds.
        TimeHesapla(transform.position, hedef.transform.position);

        var goStart = transform.position;
        // The end point is fixed 0.3 left of the target's position at launch, so the curve does
        // not follow the target if it moves later.
        var goFinish = new Vector3(hedef.transform.position.x-0.3f,hedef.transform.position.y,hedef.transform.position.z);
        var arcFinish = DengeleFinish(goStart, goFinish);
        var arcStart = DengeleStart(goStart, goFinish);
        Vector3[] vektorPath = new Vector3[4] {goStart,arcFinish,arcStart, goFinish};
        var path3 = new LTBezierPath(vektorPath);
        // LeanTween.move follows a point array as a Bezier curve, and setOrientToPath2d turns the
        // object along its direction of travel.
        LeanTween.move(gameObject, vektorPath, spead).setOrientToPath2d(true);
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(),"mavitop");
    }


    /// <summary>
    /// The point changes only when the start is above the end. A gap over 6 shifts x by +0.3, over
    /// 4 by −0.5 and over 2 by +0.8; any other case returns the start unchanged.
    /// </summary>
    Vector3 DengeleStart(Vector3 goStart, Vector3 goFinish)
    {
        Vector3 vect;
        vect = new Vector3();
        if (goStart.y > goFinish.y + 6)
        {
            vect = new Vector3(goStart.x + .3f, goStart.y, goStart.z);
        }
        else if (goStart.y > goFinish.y + 4)
        {
            vect = new Vector3(goStart.x - .5f, goStart.y, goStart.z);
        }
        else if (goStart.y > goFinish.y + 2)
        {
            vect = new Vector3(goStart.x + .8f, goStart.y, goStart.z);
        }
        else
        {
            vect = new Vector3(goStart.x, goStart.y, goStart.z);
        }
        return vect;
    }
    /// <summary>
    /// Always returns a point 3 to the left of the end, raised more for a larger vertical gap in
    /// either direction. A start 5 above or 5 below gives y + 2.6, and a gap of 2 or less gives y +
    /// 2.
    /// </summary>
    Vector3 DengeleFinish(Vector3 goStart, Vector3 goFinish)
    {
        Vector3 vect;
        vect = new Vector3();
        if (goStart.y > goFinish.y + 6)
        {
            vect = new Vector3(goFinish.x - 3, goFinish.y + 3, goFinish.z);
        }
        else if (goStart.y > goFinish.y + 4)
        {
            vect = new Vector3(goFinish.x - 3, goFinish.y + 2.6f, goFinish.z);
        }
        else if (goStart.y > goFinish.y + 2)
        {
            vect = new Vector3(goFinish.x - 3, goFinish.y + 2.3f, goFinish.z);
        }
        else if (goStart.y < goFinish.y - 6)
        {
            vect = new Vector3(goFinish.x - 3, goFinish.y + 3f, goFinish.z);
        }
        else if (goStart.y < goFinish.y - 4)
        {
            vect = new Vector3(goFinish.x - 3, goFinish.y + 2.6f, goFinish.z);
        }
        else if (goStart.y < goFinish.y - 2)
        {
            vect = new Vector3(goFinish.x - 3, goFinish.y + 2.3f, goFinish.z);
        }
        else
        {
            vect = new Vector3(goFinish.x - 3, goFinish.y + 2, goFinish.z);
        }

        return vect;
    }
    /// <summary>
    /// Adds to spead based on the size of the vertical gap: over 6 adds 0.2, over 4 adds 0.1 and
    /// over 2 adds 0.05. A start 5 above the target turns the default 1 into 1.1 seconds.
    /// </summary>
    Vector3 TimeHesapla(Vector3 goStart, Vector3 goFinish)
    {
        Vector3 vect;
        vect = new Vector3();
        if (goStart.y > goFinish.y + 6)
        {
            spead += 0.2f;
        }
        else if (goStart.y > goFinish.y + 4)
        {
            spead += 0.1f;
        }
        else if (goStart.y > goFinish.y + 2)
        {
            spead += 0.05f;
        }
        else if (goStart.y < goFinish.y - 6)
        {
            spead += 0.2f;
        }
        else if (goStart.y < goFinish.y - 4)
        {
            spead += 0.1f;
        }
        else if (goStart.y < goFinish.y - 2)
        {
            spead += 0.05f;
        }
        else
        {
            vect = new Vector3(goFinish.x - 3, goFinish.y + 2, goFinish.z);
        }

        return vect;
    }
    void FixedUpdate()
    {
        if (detatimeKontrolu > 0.05f && hedef != null)
        {
            // There is no name check here, so any movement of hedef triggers a turn.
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
    }

    private void OnTriggerEnter2D(Collider2D collision)//çarpıştığı objeyi belirleme
    {
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/mermi_mavi_top_patlama");
            // The effect is placed at a random point within 0.4 horizontally and 0.2 vertically of
            // the enemy, with z set to 0, and is parented to it.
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
