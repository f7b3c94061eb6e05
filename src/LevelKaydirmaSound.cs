/*
 * Plays its AudioSource when a trigger tagged LevelSound enters. This happens only once a second
 * has passed since Start and only while the SoundManager sound setting is on.
 */
using UnityEngine;

public class LevelKaydirmaSound : MonoBehaviour
{
    bool sesAktif;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("SesAktif", 1f);
    }

    void SesAktif()
    {
        sesAktif = true;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "LevelSound" && sesAktif && SoundManager.Instance.soundaktifmi)
        {
            this.gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
