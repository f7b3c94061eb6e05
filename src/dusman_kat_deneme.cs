/*
 * Tracks an enemy floor's health against its starting value. At or below 30% it turns on child 2.
 * At zero or less it spawns an explosion and a score pickup and then destroys its parent. Salla
 * plays a short LeanTween shake that returns to the starting X.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class dusman_kat_deneme : MonoBehaviour
{
    public float live_strong = 100;

    private float live_strong_total;

    private float orginalPozitionX;

    void Start()
    {
        // The starting health is captured once, so later changes to live_strong are measured
        // against it.
        live_strong_total = live_strong;
        orginalPozitionX = gameObject.transform.position.x;
    }
    public float GetTotalPower()
    {
        return live_strong_total;
    }


    private void Update()
    {

        if (live_strong <=0 )
        {
            GameObject effect = (GameObject)Resources.Load("efekler/katpatlama");
            var efect = Instantiate(effect, gameObject.transform.position, Quaternion.identity);

            GameObject KulePuan = (GameObject)Resources.Load("kulepuan");
            // The score is set on the loaded prefab before it is instantiated, so the copy carries
            // it. It is total / 10 rounded half to even: 100 gives 10, 125 gives 12.
            KulePuan.GetComponent<KulePuan>().puan = (float)Math.Round(live_strong_total / 10d, 0);

            var x = Random.Range(transform.position.x - 0.4f, transform.position.x + 0.4f);
            var y = Random.Range(transform.position.y - 0.2f, transform.position.y + 0.2f);
            Vector3 pos = new Vector3(x, y);
            var obj = Instantiate(KulePuan, pos, Quaternion.identity);
            // Destroying the parent removes the whole floor, this object included.
            Destroy(transform.parent.gameObject);

        }
        else
        {
            // For example, 30 of 100 gives exactly 30, which already turns child 2 on.
            float powerfortotal = (live_strong / live_strong_total) * 100;
            if (powerfortotal <= 30)
            {
                gameObject.transform.GetChild(2).gameObject.SetActive(true);
            }
        }
    }

    public void Salla()
    {
        StartCoroutine(SallaSira());
    }

    IEnumerator SallaSira()
    {

        // The shake has three steps: 0.07 right over 0.08 s, a curved path to 0.1 left of there
        // over 0.08 s, then back to the X recorded in Start over 0.05 s. The waits keep the tweens
        // from overlapping.
        Vector3 path = new Vector3(gameObject.transform.position.x + 0.07f, gameObject.transform.position.y);
        LeanTween.move(gameObject, path, 0.08f);

        yield return new WaitForSeconds(0.08f);

        Vector3 baslangicNoktasi = gameObject.transform.position;
        Vector3 hedefNoktasi = new Vector3(gameObject.transform.position.x - 0.1f, gameObject.transform.position.y);
        Vector3 hedefEgim = new Vector3(hedefNoktasi.x + 0.1f, hedefNoktasi.y + 0.1f);
        Vector3 baslangicEgim = new Vector3(baslangicNoktasi.x - 0.1f, baslangicNoktasi.y + 0.1f);

        Vector3[] pathBez = { baslangicNoktasi, hedefEgim, baslangicEgim, hedefNoktasi };
        LTBezierPath bazier = new LTBezierPath(pathBez);
        LeanTween.move(gameObject, bazier, 0.08f);

        yield return new WaitForSeconds(0.08f);

        Vector3 path3 = new Vector3(orginalPozitionX, gameObject.transform.position.y);
        LeanTween.move(gameObject, path3, 0.05f);
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
    }
}    
