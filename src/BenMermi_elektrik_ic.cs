using UnityEngine;

public class BenMermi_elektrik_ic : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs an AudioSource on the same object for the elektrik_ic sound.
        SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(),"elektrik_ic");
    }
}
