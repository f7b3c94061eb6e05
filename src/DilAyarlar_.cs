/*
 * Steps the I2 Localization language through a fixed list of six codes with left and right arrows,
 * wrapping at both ends.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
public class DilAyarları : MonoBehaviour
{
   List<string> diller;//sıralı yaptığımız liste
    int atifDilIndex;

    private void Awake()
    {
        diller = new List<string>();
        diller.Add("en");
        diller.Add("tr");
        diller.Add("ru");
        diller.Add("es");
        diller.Add("de");
        diller.Add("it");

        if (!PlayerPrefs.HasKey("dil"))
        {
            // Only the first run records the current language under "dil"; later runs leave the
            // stored value alone.
            PlayerPrefs.SetString("dil", LocalizationManager.CurrentLanguageCode);
        }

        // If the current code is not in the list, the index stays 0, so the arrows start from
        // "en".
        string mevcut = LocalizationManager.CurrentLanguageCode;
        for (int i = 0; i < diller.Count; i++)
        {
            if(mevcut == diller[i])
            {
                atifDilIndex = i;
            }
        }

    }
    void SetDil()
    {
        // Wraps around: left from 0 gives -1, which becomes 5 ("it"); right from 5 gives 6, which
        // becomes 0 ("en").
        if (atifDilIndex<0)
        {
            atifDilIndex = diller.Count - 1; //Indexler sayılardır - 1 demek son sayı.
        }
        else if (atifDilIndex >= diller.Count) // mevcutindex olduğu diller saysını  < eşit veya büyük ise
        {
            atifDilIndex = 0; // başı gösteriyoruz

        }

        LocalizationManager.CurrentLanguageCode = diller[atifDilIndex];
    }

    public void DilLeftOk() // informasyongraph deki ok
    {
        atifDilIndex -= 1;
        SetDil();
    }

    public void DilRightOk() // informasyongraph deki ok
    {
        atifDilIndex += 1;
        SetDil();
    }

}
