/*
 * Removes itself yoketSaniye seconds after Start and, until then, destroys any object tagged
 * Mermi_Dusman whose collider enters its 2D trigger.
 */
using UnityEngine;

public class KorumaEfekti : MonoBehaviour
{
    public float yoketSaniye;

    void Start()
    {
        Invoke("YokEt", yoketSaniye);
    }
    
    void YokEt()
    {
        Destroy(this.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
       if(collision.gameObject.tag == "Mermi_Dusman")
        {
            Destroy(collision.gameObject);
        }
    }
}
