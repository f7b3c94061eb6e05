/*
 * On Start, shows puan as TextMeshPro text and moves it up and right while shrinking it to near
 * zero over spead seconds. It adds puan through CoinSay on the GameMenager component and destroys
 * itself after two seconds, whatever spead is.
 */
using UnityEngine;
using TMPro;

public class KulePuan : MonoBehaviour
{
    public float puan;
    public float spead = 1f;
    // Start is called before the first frame update
    void Start()
    {
        this.GetComponent<TextMeshPro>().text = puan.ToString();
        Invoke("Kaybol", 2f);
        LeanTween.move(this.gameObject, new Vector2(this.transform.position.x + 1.5f, this.transform.position.y + 1f), spead).setEase(LeanTweenType.easeInSine);
        LeanTween.scale(this.gameObject, new Vector3(0.0001f, 0.0001f, 0.0001f), spead).setEase(LeanTweenType.easeInQuint);


        // Find matches by name, so the scene needs an active GameObject named GameMenager that
        // carries that component.
        GameObject oyunKontrol = GameObject.Find("GameMenager");
        GameMenager okontrol = oyunKontrol.GetComponent<GameMenager>();
        okontrol.CoinSay(puan);

    }
    void Kaybol()
    {
        Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
