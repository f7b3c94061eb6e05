/*
 * Destroys anything tagged Mermi or Mermi_Dusman that enters this object's 2D trigger; other tags
 * pass untouched.
 */
using UnityEngine;

public class BosMermileriYoket : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.tag == "Mermi")
        {
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.tag == "Mermi_Dusman")
        {
            Destroy(collision.gameObject);
        }

    }
}
