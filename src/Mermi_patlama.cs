/*
 * When the object starts, it passes its AudioSource and the patlama key to
 * SoundManager.Instance.Cal.
 */
using UnityEngine;

public class Mermi_patlama : MonoBehaviour {
    public string patlama="" ;
	void Start () {
         SoundManager.Instance.Cal(gameObject.GetComponent<AudioSource>(),patlama);
	}
}
