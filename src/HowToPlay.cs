/*
 * Drives a paged how-to-play panel. The arrow buttons step an index through matching children of
 * the image and text containers. Goster shows only the current pair and picks which arrow and play
 * buttons appear. Playgame closes the panel and starts the level stored under the levelcpu pref.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour
{
    public GameObject PanelHowtoplay;
    public GameObject Resimler;
    public GameObject Yazilar;
    public GameObject LeftOk;
    public GameObject RightOk;
    public GameObject PlayOk;
    public GameObject StartMenagerItem;
    /// <summary>
    /// Starts at 0, so the first page is shown on start.
    /// </summary>
    int aktifSayi;
    /// <summary>
    /// Index of the last page, so both containers need at least sayi + 1 children.
    /// </summary>
    int sayi = 4;
    // Start is called before the first frame update
    void Start()
    {
        PanelHowtoplay.SetActive(false);
        LeftOk.SetActive(false);
        PlayOk.SetActive(false);
        RightOk.SetActive(true);
        Goster();
    }

    void Goster()
    {
        // Hides pages 0 through sayi inclusive before the current one is shown.
        for (int a = 0; a <= sayi; a++)
        {
            Resimler.transform.GetChild(a).gameObject.SetActive(false);
            Yazilar.transform.GetChild(a).gameObject.SetActive(false);
        }

        Resimler.transform.GetChild(aktifSayi).gameObject.SetActive(true);
        Yazilar.transform.GetChild(aktifSayi).gameObject.SetActive(true);
        // At page 0 only the right arrow shows. At page sayi (4) the left arrow and play show.
        // Between them both arrows show.
        if (aktifSayi <= 0)
        {
            Noleft();
        }
        else if (aktifSayi >= sayi)
        {
            NoRight();
        }
        else
        {
            YesRightLeft();
        }
       
    }
    public void LeftBtn()
    {
        // The index is not clamped here. It stays in 0..sayi because Goster hides the arrow that
        // would leave that range.
        aktifSayi--;
        Goster();
    }
    public void RightBtn()
    {
        aktifSayi++;
        Goster();
    }
    void Noleft()
    {
        LeftOk.SetActive(false);
        PlayOk.SetActive(false);
        RightOk.SetActive(true);
    }
    void NoRight()
    {
        LeftOk.SetActive(true);
        PlayOk.SetActive(true);
        RightOk.SetActive(false);
    }
    void YesRightLeft()
    {
        LeftOk.SetActive(true);
        PlayOk.SetActive(false);
        RightOk.SetActive(true);
    }

    public void OpenHowtoplay()
    {
        PanelHowtoplay.SetActive(true);
    }


    public void CloseHowtoplay()
    {
        PanelHowtoplay.SetActive(false);
    }

    public void Playgame()
    {
        PanelHowtoplay.SetActive(false);
        StartMenagerItem.GetComponent<StartMenager>().LevelPlayFrom(PlayerPrefs.GetInt("levelcpu"));
    }
}
