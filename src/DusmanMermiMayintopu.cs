/*
 * Flies a projectile along one cubic Bezier curve with LeanTween, from its spawn point to 0.3
 * units right of its target. It is destroyed after 3 seconds or when it touches an object tagged
 * "Ben". Start first lets TimeHesapla lengthen the tween duration spead by the vertical gap, then
 * builds the two control points with DengeleFinish and DengeleStart. FixedUpdate separately turns
 * the projectile toward the target about every 0.05 s when the target has moved. A hit leaves an
 * explosion parented to the struck object, lowers its kat_deneme.live_strong by power and calls
 * Salla.
 */
using UnityEngine;

public class DusmanMermiMayintopu : MonoBehaviour
{
    public Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    string hedefAdi;
    Rigidbody2D rb;

    public float power = 10;
    public float spead = 1;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        Invoke("KendiniYoket" , 3);
        // hedef must be assigned before Start runs, since it is read here without a null check.
        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;

        // This must come before LeanTween.move, which reads spead; for example, a start 7 units
        // above the target turns the default 1 into a 1.2-second flight.
        TimeHesapla(transform.position, hedef.transform.position);

        Vector3 baslangictaKi = transform.position;
        Vector3 hedeftaKi = new Vector3(hedef.transform.position.x + 0.3f, hedef.transform.position.y, hedef.transform.position.z);

        Vector3 finis = DengeleFinish(baslangictaKi, hedeftaKi); 
        Vector3 start = DengeleStart(baslangictaKi, hedeftaKi);

        // LeanTween reads these four points as start, end control, start control and end, so finis
        // shapes the arrival and start shapes the departure.
        Vector3[] kurve = { baslangictaKi,
            finis,
            start , hedeftaKi };

        LTBezierPath bezir = new LTBezierPath(kurve);

        LeanTween.move(this.gameObject , kurve, spead).setOrientToPath2d(true);
    }

    /// <summary>
    /// Shifts the departure control point sideways only when the start lies more than 2 units above
    /// the aim point; for example, 5 units above fails the +6 test, passes +4 and moves it 0.5
    /// left, while starts below or level keep the spawn point.
    /// </summary>
    Vector3 DengeleStart(Vector3 goStart, Vector3 goFinish)
    {
        Vector3 DengeliKoordinat = new Vector3();

        if (goStart.y > goFinish.y + 6)
        {
            DengeliKoordinat = new Vector3(+0.3f + goStart.x, goStart.y, goStart.z);
        } else
        if (goStart.y > goFinish.y + 4)
        {
            DengeliKoordinat = new Vector3(-0.5f + goStart.x, goStart.y, goStart.z);
        } else
        if (goStart.y > goFinish.y + 2)
        {
            DengeliKoordinat = new Vector3(0.8f + goStart.x,goStart.y, goStart.z);
        }
        else
        {
            DengeliKoordinat = new Vector3(goStart.x, goStart.y, goStart.z);
        }

        return DengeliKoordinat;
    }

    /// <summary>
    /// Puts the arrival control point 3 units right of the aim point and 2 to 3 units above it,
    /// higher for larger vertical gaps in either direction; for example, start y 10 and aim y 3
    /// pass the +6 test and give aim + (3, 3).
    /// </summary>
    Vector3 DengeleFinish(Vector3 goStart, Vector3 goFinish)
    {//başlanıcın y gelinecek yerin y su 6 olsa mesela 6 dan büyükse çok aşağda başlanma noktasıdı böyle böyle denge kurdum 
        //deneye yanıla test uca bulduklarım
        Vector3 DengeliKoordinat = new Vector3();
        if (goStart.y > goFinish.y + 6)
        {
            DengeliKoordinat = new Vector3(3 + goFinish.x, 3 + goFinish.y, goFinish.z);
        } else
        if (goStart.y > goFinish.y + 4)
        {
            DengeliKoordinat = new Vector3(3 + goFinish.x, 2.6f + goFinish.y, goFinish.z);
        } else
        if (goStart.y > goFinish.y + 2)
        {
            DengeliKoordinat = new Vector3(3 + goFinish.x, 2.3f + goFinish.y, goFinish.z);
        } else
        if (goStart.y < goFinish.y - 6)
        {
            DengeliKoordinat = new Vector3(3 + goFinish.x, 3 + goFinish.y, goFinish.z);
        }
        else
        if (goStart.y < goFinish.y - 4)
        {
            DengeliKoordinat = new Vector3(3 + goFinish.x, 2.6f + goFinish.y, goFinish.z);
        }
        else
        if (goStart.y < goFinish.y - 2)
        {
            DengeliKoordinat = new Vector3(3 + goFinish.x, 2.3f + goFinish.y, goFinish.z);
        }
        else
        {
            DengeliKoordinat = new Vector3(3 + goFinish.x,2+goFinish.y, goFinish.z);
        }



        return DengeliKoordinat;
    }

    /// <summary>
    /// Adds 0.05, 0.1 or 0.2 seconds to spead for vertical gaps over 2, 4 or 6 units, above or
    /// below; Start calls it once, so the increase applies one time per projectile.
    /// </summary>
    Vector3 TimeHesapla(Vector3 goStart, Vector3 goFinish)
    {//başlanıcın y gelinecek yerin y su 6 olsa mesela 6 dan büyükse çok aşağda başlanma noktasıdı böyle böyle denge kurdum 
     //deneye yanıla test uca bulduklarım
        Vector3 DengeliKoordinat = new Vector3();
        if (goStart.y > goFinish.y + 6)
        {
            spead = spead + 0.2f;
        }
        else
        if (goStart.y > goFinish.y + 4)
        {
            spead = spead + 0.1f;
        }
        else
        if (goStart.y > goFinish.y + 2)
        {
            spead = spead + 0.05f;
        }
        else
        if (goStart.y < goFinish.y - 6)
        {
            spead = spead + 0.2f;
        }
        else
        if (goStart.y < goFinish.y - 4)
        {
            spead = spead + 0.1f;
        }
        else
        if (goStart.y < goFinish.y - 2)
        {
            spead = spead + 0.05f;
        }
        else
        {
            DengeliKoordinat = new Vector3( - 3 + goFinish.x , 2 + goFinish.y, goFinish.z);
        }
        return DengeliKoordinat;
    }

    void FixedUpdate()
    {


        if (detatimeKontrolu > 0.05 && hedef != null)
        {

            if (eskiPozisyonu != hedef.transform.position)
            {
                Vector3 direction = hedef.transform.position - transform.position;
                float angle = Mathf.Atan2(direction.y, direction.x) * 57.29578f;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

                eskiPozisyonu = hedef.transform.position;
            }


            detatimeKontrolu = 0;
        }

        detatimeKontrolu += Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ben")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/mermi_mavi_top_patlama");
            float randomerX = Random.Range(collision.transform.position.x - 0.4f, collision.transform.position.x + .4f);
            float randomerY = Random.Range(collision.transform.position.y - 0.2f, collision.transform.position.y + .2f);
            Vector3 randomVector = new Vector3(randomerX, randomerY);
            GameObject newPrefab = Instantiate(patlama, randomVector, Quaternion.identity);
            // Parenting keeps the explosion on the struck object as it moves; z is 0 because only
            // x and y are given.
            newPrefab.transform.parent = collision.gameObject.transform;
            collision.gameObject.GetComponent<kat_deneme>().live_strong -= power;
            collision.gameObject.GetComponent<kat_deneme>().Salla();
            Destroy(gameObject);
        }
    }

    void KendiniYoket() {
        Destroy(gameObject);
    }

}
