/*
 * Builds random level records once on Start and prints them all with Debug.Log. Two six-entry
 * arrays, silahlar and katlar, change in place and carry over across records. Each outer round
 * lowers one silahlar entry by two and raises one katlar entry by one. Each inner step then raises
 * one silahlar entry by one, shuffles both arrays and appends a record. Raises are bounded by the
 * array's current minimum and undone when a value would sit on four or more entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelOlusturemKodu : MonoBehaviour
{
    /// <summary>
    /// Records for the current outer round, 3 or 4, because Random.Range's integer upper bound is
    /// exclusive.
    /// </summary>
    private int raskele3veya4;

    /// <summary>
    /// Starting values only: shuffles and adjustments reorder and change them, so a position has no
    /// fixed identity between records.
    /// </summary>
    private int[] silahlar = new int[6] 
    {
        4,3,2,1,4,2
    };

    private int[] katlar = new int[6]

    {
        1,0,3,2,3,1

    };

    private void Start()
    {
        string v_levelMetni = string.Empty;
        
        // Raised before each record is written, so numbering starts at 106.
        int v_leveldegeri = 105;

        // 100 rounds of 3 or 4 records give between 300 and 400 records in the log.
        for (int i = 0; i < 100; i++)
        {
            SilahAsagiKaydir();
            int v_katlarindex = Random.Range(0, katlar.Length);
            KatYokmuYuksekOlduKontrol(v_katlarindex);

            raskele3veya4 = Random.Range(3, 5);
            for (int k = 0; k < raskele3veya4; k++)
            {

                

                int v_silahlarindex = Random.Range(0, silahlar.Length);
                SilahYokmuYuksekOlduKontrol(v_silahlarindex);

                KatlarKaristir();
                SilahlarKaristir();
               




                v_leveldegeri += 1;


                // Each record uses single-quoted keys and a fixed KatSayisi of 5, and it ends with
                // a comma, the last record included.
                v_levelMetni += "{'LevelNo': " + v_leveldegeri + ",\n";
                v_levelMetni += "'KatSayisi': 5,\n";
                v_levelMetni += "'Silahlar':["+silahlar[0].ToString()+", "+ silahlar[1].ToString() + ", " + silahlar[2].ToString() + ", " + silahlar[3].ToString() + ", " + silahlar[4].ToString() + ", " + silahlar[5].ToString() +  "],\n";
                v_levelMetni += "'Katlar':[" + katlar[0].ToString() + ", " + katlar[1].ToString() + ", " + katlar[2].ToString() + ", " + katlar[3].ToString() + ", " + katlar[4].ToString() + ", " + katlar[5].ToString() + "]},";


            }
            
        }
        

        Debug.Log(v_levelMetni);
    }

    /// <summary>
    /// Seeded from UnityEngine.Random, so results follow Unity's random state; swaps only reorder
    /// the values and never change them.
    /// </summary>
    void KatlarKaristir()
    {
        // FISHER-YATES SHUFFLING ALGORITHM

        System.Random v_random = new System.Random(Random.Range(0, int.MaxValue));

        // KATLARI KARISTIR

        for (int i = katlar.Length; i > 0; i--)
        {
            // Next(i) returns 0 to i-1, so the final pass with i of 1 swaps the first entry with
            // itself.
            int v_randomInt = v_random.Next(i);

            int temp = katlar[v_randomInt];


            katlar[v_randomInt] = katlar[i - 1];
            katlar[i - 1] = temp;
        }
    }

    /// <summary>
    /// Same shuffle as KatlarKaristir, applied to silahlar.
    /// </summary>
    void SilahlarKaristir()
    {

        System.Random v_random = new System.Random(Random.Range(0, int.MaxValue));

        //SIKAMLARI KARISTIR
        for (int i = silahlar.Length; i > 0; i--)
        {
            int v_randomInt = v_random.Next(i);

            int temp = silahlar[v_randomInt];

            silahlar[v_randomInt] = silahlar[i - 1];
            silahlar[i - 1] = temp;
        }
    }

    /// <summary>
    /// v_enKucuk stays at silahlar[0], so v_index ends as the last entry greater than the first, or
    /// as entry 0 if none is. Example: with {4,3,2,1,4,2} nothing exceeds 4, so entry 0 drops to 2.
    /// </summary>
    void SilahAsagiKaydir()
    {
        int v_enKucuk = silahlar[0];
        int v_index = 0;
        for (int i = 0; i < silahlar.Length; i++)
        {
            if (silahlar[i] > v_enKucuk)
            {
                v_index = i;
            }
        }



        silahlar[v_index] -= 1;
        silahlar[v_index] -= 1;


    }

    /// <summary>
    /// Raises one silahlar entry by one under the same rules as KatYokmuYuksekOlduKontrol, using
    /// DiziDegiskenleriAyniSayisiSilah as the repeat check.
    /// </summary>
    void SilahYokmuYuksekOlduKontrol(int indexx)
    {
        int v_enKucuk = silahlar[0];
        for (int i = 0; i < silahlar.Length; i++)
        {

            if (silahlar[i] < v_enKucuk)
            {
                v_enKucuk = silahlar[i];
            }
        }

        while (true)
        {
            int v_randomRaskele = Random.Range(3, 5);

            int v_katSayisi = silahlar[indexx] + 1;

            if (v_enKucuk + v_randomRaskele > v_katSayisi)
            {
                silahlar[indexx] += 1;
                if (DiziDegiskenleriAyniSayisiSilah())
                {
                   
                    silahlar[indexx] -= 1;
                    indexx = Random.Range(0, silahlar.Length);
                    v_katSayisi = silahlar[indexx] + 1;
                }
                else
                {
                    
                    break;
                }


            }
            else
            {
                indexx = Random.Range(0, silahlar.Length);
                v_katSayisi = silahlar[indexx] + 1;
                
            }


        }

    }
    /// <summary>
    /// Takes the minimum m once, then loops. The entry may rise only if its new value is below m
    /// plus a fresh 3 or 4; otherwise a random index is tried instead. A rise that makes four or
    /// more entries equal is undone, and another index is drawn. Example with {1,0,3,2,3,1}: m is
    /// 0, so index 2 (3 to 4) fails for both 3 and 4, while index 1 (0 to 1) leaves three 1s and is
    /// kept.
    /// </summary>
    void KatYokmuYuksekOlduKontrol(int indexx)
    {
        //ÖNCE EN KUCUK DEĞERİ BUL

        int v_enKucuk = katlar[0];
        for (int i = 0; i < katlar.Length; i++)
        {
            
            if (katlar[i] < v_enKucuk)
            {
                v_enKucuk = katlar[i];
            }
        }


        //RASGELE 3-4 DEĞER SONUNA EKLE ÇIKAN DEĞER ÖNCEKİ DEĞERDEN YÜKSEKSE KAT YOK OLMADI KABUL EDİLİR DÜŞÜKSE YOK OLDU DENİR TEKRAR BAŞA DÖNÜLÜR

        while (true)
        {
            int v_randomRaskele = Random.Range(3, 5);

            int v_katSayisi = katlar[indexx] + 1;
                   
            if (v_enKucuk + v_randomRaskele > v_katSayisi)
            {
                katlar[indexx] += 1;
                if (DiziDegiskenleriAyniSayisi())
                {
                    katlar[indexx] -= 1;
                    indexx = Random.Range(0, katlar.Length);
                    v_katSayisi = katlar[indexx] + 1;
                }
                else
                {
                    
                    break;
                }

                
            }
            else
            {
                indexx = Random.Range(0, katlar.Length);
                v_katSayisi = katlar[indexx] + 1;
            }
            
            
        }
    }

     /// <summary>
     /// For each entry, counts the entries equal to it, itself included, and keeps the highest
     /// count; returns true when that count is above 3. Example: {2,2,2,2,0,1} gives 4, so true.
     /// </summary>
     bool DiziDegiskenleriAyniSayisi()
    {

        List<int> v_idegerler = new List<int>();

        for (int i = 0; i < katlar.Length; i++)
        {
            v_idegerler.Add(katlar[i]);
        }

        bool v_ayniSayiFazla = false;

        int sayac = 0;
        int enbuyuksayi = 0;

        for (int i = 0; i < v_idegerler.Count; i++)
        {
            for(int n = 0; n < v_idegerler.Count; n++)
            {
                if (v_idegerler[i] == v_idegerler[n])
                {
                    sayac += 1;
                }
            }

            if(sayac >= enbuyuksayi)
            {
                enbuyuksayi = sayac;
            }

            sayac = 0;
        }


        if(enbuyuksayi > 3)
        {
            v_ayniSayiFazla = true;
        }

        
        return v_ayniSayiFazla;
        
    }

    /// <summary>
    /// Same count as DiziDegiskenleriAyniSayisi, over silahlar.
    /// </summary>
    bool DiziDegiskenleriAyniSayisiSilah()
    {

        List<int> v_idegerler = new List<int>();

        for (int i = 0; i < silahlar.Length; i++)
        {
            v_idegerler.Add(silahlar[i]);
        }

        bool v_ayniSayiFazla = false;

        int sayac = 0;
        int enbuyuksayi = 0;

        for (int i = 0; i < v_idegerler.Count; i++)
        {
            for (int n = 0; n < v_idegerler.Count; n++)
            {
                if (v_idegerler[i] == v_idegerler[n])
                {
                    sayac += 1;
                }
            }

            if (sayac >= enbuyuksayi)
            {
                enbuyuksayi = sayac;
            }

            sayac = 0;
        }


        if (enbuyuksayi > 3)
        {
            v_ayniSayiFazla = true;
        }


        return v_ayniSayiFazla;

    }




}
