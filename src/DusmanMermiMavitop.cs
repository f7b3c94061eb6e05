/*
 * Enemy bullet moved by LeanTween along a four-point Bezier curve instead of by Rigidbody2D
 * velocity. Start first lengthens the tween time spead according to the vertical gap between
 * bullet and target. It then builds two control points from that gap and starts the move toward a
 * point 0.3 units right of the target. FixedUpdate keeps turning the bullet toward hedef when the
 * target moves. A trigger hit on a Ben-tagged object spawns mermi_mavi_top_patlama, lowers
 * live_strong by power, calls Salla and destroys the bullet; a 5 s Invoke destroys it otherwise.
 */
using UnityEngine;

public class DusmanMermiMavitop : MonoBehaviour
{
    public UnityEngine.Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    public float power = 10;
    Rigidbody2D rb;
    public float spead = 1;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
       Invoke("KendiniYoket", 5);
        eskiPozisyonu = hedef.transform.position;
        // Must run before the tween starts, because it changes spead, which is the duration passed
        // to LeanTween.move.
        TimeHesapla(transform.position, hedef.transform.position);


        Vector3 startPos = transform.position;
        // The end point is taken once here, so the curve does not follow a target that moves
        // afterward.
        Vector3 finishPos = new Vector3(hedef.transform.position.x + 0.3f, hedef.transform.position.y, hedef.transform.position.z);

        Vector3 dengele = DengeleFinish(startPos, finishPos);
        Vector3 dengeleStart = DengeleStart(startPos, finishPos);

        // The order is start, first control point, second control point, end.
        Vector3[] path = { startPos, dengele, dengeleStart, finishPos };
        LTBezierPath ltPath = new LTBezierPath(path);

        // spead is the duration in seconds; setOrientToPath2d turns the object along the curve
        // while it moves.
        LeanTween.move(gameObject, path, spead).setOrientToPath2d(true);
    }
    /// <summary>
    /// Shifts the start point sideways by the band the start lies above the finish, checked from
    /// the largest gap down. For start y 10 and finish y 3, 10 &gt; 9 gives x + 0.3. Gaps of 2 or
    /// less, or a start below the finish, return the start unchanged.
    /// </summary>
    Vector3 DengeleStart(Vector3 goStart, Vector3 goFinish)
    {
        Vector3 deger = new Vector3();

        if (goStart.y > goFinish.y + 6)
        {
            deger = new Vector3(goStart.x + 0.3f, goStart.y, goStart.z);
        }
        else if (goStart.y > goFinish.y + 4)
        {
            deger = new Vector3(goStart.x - 0.5f, goStart.y, goStart.z);
        }
        else if (goStart.y > goFinish.y + 2)
        {
            deger = new Vector3(goStart.x + 0.8f, goStart.y, goStart.z);
        }
        else

        {

            deger = new Vector3(goStart.x, goStart.y, goStart.z);
        }

        return deger;
    }
    /// <summary>
    /// Places a control point 3 units right of the finish, raised by 3, 2.6, 2.3 or 2 as the
    /// vertical gap in either direction shrinks. For start y 0 and finish y 5: 0 &lt; -1 fails and
    /// 0 &lt; 1 holds, so the point is raised 2.6.
    /// </summary>
    Vector3 DengeleFinish(Vector3 goStart, Vector3 goFinish)
    {
        Vector3 deger = new Vector3();

        if (goStart.y > goFinish.y + 6)
        {

            deger = new Vector3(goFinish.x + 3f, goFinish.y + 3f, goFinish.z);
        }
        else if (goStart.y > goFinish.y + 4)
        {

            deger = new Vector3(goFinish.x + 3f, goFinish.y + 2.6f, goFinish.z);
        }
        else if (goStart.y > goFinish.y + 2)
        {

            deger = new Vector3(goFinish.x + 3f, goFinish.y + 2.3f, goFinish.z);
        }
        else if (goStart.y < goFinish.y - 6)
        {

            deger = new Vector3(goFinish.x + 3f, goFinish.y + 3f, goFinish.z);

        }
        else if (goStart.y < goFinish.y - 4)
        {

            deger = new Vector3(goFinish.x + 3f, goFinish.y + 2.6f, goFinish.z);
        }
        else if (goStart.y < goFinish.y - 2)
        {

            deger = new Vector3(goFinish.x + 3f, goFinish.y + 2.3f, goFinish.z);

        }
        else
        {

            deger = new Vector3(goFinish.x + 3f, goFinish.y + 2, goFinish.z);
        }

        return deger;
    }
    /// <summary>
    /// Adds 0.2, 0.1 or 0.05 s to spead for vertical gaps over 6, 4 or 2 in either direction, so
    /// far shots take longer. With the default 1 and a 7-unit gap, spead becomes 1.2.
    /// </summary>
    Vector3 TimeHesapla(Vector3 goStart, Vector3 goFinish)
    {
        Vector3 deger = new Vector3();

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

            deger = new Vector3(goFinish.x - 3f, goFinish.y + 2, goFinish.z);

        }

        return deger;
    }
    void FixedUpdate()
    {
        // Aiming is throttled to about every 0.05 s and, unlike the other bullets, has no name
        // check.
        if (detatimeKontrolu > 0.05f && hedef != null)
        {


            if (eskiPozisyonu != hedef.transform.position)
            {
                Vector3 diff = hedef.transform.position - transform.position;
                float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

                eskiPozisyonu = hedef.transform.position;
            }

            detatimeKontrolu = 0;
        }
        detatimeKontrolu += Time.deltaTime;

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ben" )
        {
                GameObject go = (GameObject)Resources.Load("dusman/patlama/mermi_mavi_top_patlama");

                // Effect position is random within ±0.4 in x and ±0.2 in y of the hit object.
                float x = Random.Range(collision.transform.position.x - 0.4f, collision.transform.position.x + 0.4f);
                float y = Random.Range(collision.transform.position.y - 0.2f, collision.transform.position.y + 0.2f);

                Vector3 pos = new Vector3(x, y);

                GameObject b = Instantiate(go, pos, Quaternion.identity);
                b.transform.parent = collision.gameObject.transform;
                collision.gameObject.GetComponent<kat_deneme>().live_strong -= power;
                collision.gameObject.GetComponent<kat_deneme>().Salla();
               Destroy(gameObject);
        }
    }
    void KendiniYoket()
    {
        Destroy(gameObject);
    }
}
