/*
 * Drives a homing bomb projectile that re-aims about every 0.05 seconds at a point 0.5 units left
 * of hedef and moves along its right axis. Start needs hedef assigned and passes "bonusbomba" to
 * SoundManager.Instance.Cal. The bomb destroys itself after 10 seconds. On hitting a
 * "Dusman"-tagged collider, it spawns an effect parented to that object and subtracts a percentage
 * of GetTotalPower from live_strong.
 */
using UnityEngine;

public class BonusBombaEfek : MonoBehaviour {

    public Transform hedef;
    Vector3 eskiPozisyonu;
    float detatimeKontrolu;
    string hedefAdi;
    public float power = 50;
    Rigidbody2D rb;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Invoke("KendiniYoket", 10);

        eskiPozisyonu = hedef.transform.position;
        hedefAdi = hedef.transform.name;
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(), "bonusbomba");
    }

    void FixedUpdate()
    {
          if (detatimeKontrolu > 0.05 && hedef != null)
          {
                // Unlike a movement-gated re-aim, the aim here is refreshed on every tick whether
                // or not the target moved, and the target's name is never checked.
                Vector3 direction = new Vector3(hedef.transform.position.x - 0.5f,hedef.transform.position.y,hedef.transform.position.z) - transform.position;
                float rotZ = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(rotZ, Vector3.forward);
                eskiPozisyonu = hedef.transform.position;
                detatimeKontrolu = 0;
          }
          detatimeKontrolu += Time.deltaTime;
          // The speed is fixed, so 1100 times a 0.02 fixed step gives 22 units per second.
          rb.velocity = transform.right * 1100 * Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Dusman")
        {
            GameObject patlama = (GameObject)Resources.Load("dusman/patlama/bonus_patlama");
           
            float rndomX = Random.Range(collision.transform.position.x - 0.4f, collision.transform.position.x + 0.4f);
            float rndomy= Random.Range(collision.transform.position.y - 0.2f, collision.transform.position.y + 0.2f);
            Vector3 pos = new Vector3(rndomX,rndomy);
            GameObject go = Instantiate(patlama,pos,Quaternion.identity);
            go.transform.parent = collision.gameObject.transform;
            float toptalGuc = collision.gameObject.GetComponent<dusman_kat_deneme>().GetTotalPower();
            // power acts as a percentage, so with power 50 and a total of 200, live_strong drops
            // by 100.
            collision.gameObject.GetComponent<dusman_kat_deneme>().live_strong -= ((toptalGuc * power) / 100);
            collision.gameObject.GetComponent<dusman_kat_deneme>().Salla();
            KendiniYoket();
        }
    }
    private void KendiniYoket()
    {
        Destroy(this.gameObject);
    }

}
