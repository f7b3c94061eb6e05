/*
 * Tracks a health value for an object. Start records the full value and the starting x.
 * IlestirIksir restores half of the full value, capped at full. Update replaces the parent with an
 * explosion effect once health reaches zero, and otherwise shows a child once health is 30 percent
 * or less. Salla runs a short shake that ends at the recorded x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class kat_deneme : MonoBehaviour
{
    public float live_strong = 100f; //Katın gücü
    float live_strong_total;
    float orginalPozitionX;
    
    private void Start()
    {
        live_strong_total = live_strong;
        orginalPozitionX = gameObject.transform.position.x;
    }

    public void IlestirIksir(float deger)
    {
        // The argument is not used, so the heal is always half the starting value. For example,
        // full 100 and current 70 gives 120, which is clamped to 100.
        float iyilesen_can = (live_strong_total * 50) / 100;
        live_strong = live_strong + iyilesen_can;
        if(live_strong>live_strong_total)
        {
            live_strong = live_strong_total;
        }
    }

    private void Update()
    {
        if (live_strong <= 0) //eğer kat patlamışsa
        {
            GameObject katPatlamaEfekti = (GameObject)Resources.Load("efekler/katpatlama");

            GameObject obj = Instantiate(katPatlamaEfekti, gameObject.transform.position, Quaternion.identity);

            Destroy(transform.parent.gameObject);

        }
        else
        {
            float canYuzdesi = (live_strong / live_strong_total) * 100;

            if (canYuzdesi <= 30)
            {
                // Child index 3 must exist. It is only turned on here, so it stays visible after
                // healing above 30 percent.
                gameObject.transform.GetChild(3).gameObject.SetActive(true);
            }
        }
    }

    public void Salla()
    {
        StartCoroutine(SallaSira());
    }

    IEnumerator SallaSira()
    {

        // Nudges left by 0.07 over 0.08 s. The two-argument Vector3 sets z to 0.
        Vector3 path = new Vector3(this.gameObject.transform.position.x - 0.07f, this.gameObject.transform.position.y);
        LeanTween.move(this.gameObject, path, 0.08f);
        yield return new WaitForSeconds(0.08f);

        Vector3 baslangicNoktasi = this.gameObject.transform.position;
        Vector3 hedefNoktasi = new Vector3(this.gameObject.transform.position.x + 0.085f, this.gameObject.transform.position.y);
        Vector3 hedefEgim = new Vector3(hedefNoktasi.x - 0.10f, hedefNoktasi.y + 0.1f);
        Vector3 baslangicEgim = new Vector3(baslangicNoktasi.x + 0.10f, baslangicNoktasi.y + 0.1f);

        Vector3[] pathBez = new Vector3[]
        {
         baslangicNoktasi, hedefEgim, baslangicEgim, hedefNoktasi
        };
        // The four points form one bezier segment that ends 0.085 to the right.
        LTBezierPath bazier = new LTBezierPath(pathBez);
        LeanTween.move(this.gameObject, bazier, 0.08f);
        yield return new WaitForSeconds(0.08f);

        // Returns to the x saved in Start rather than the pre-shake x, so repeated shakes don't
        // drift. The current y is kept.
        Vector3 path3 = new Vector3(orginalPozitionX, this.gameObject.transform.position.y);
        LeanTween.move(this.gameObject, path3, 0.05f);

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

    }
    
}
