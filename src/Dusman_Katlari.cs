/*
 * Aims part of this object at a randomly chosen floor anchor, and can fire a projectile prefab
 * loaded from Resources once per second. Start runs Dusmana_Don, which finds the scene object
 * named GameMenager, draws an index into its kat_ekleme_noktasi array and keeps it in
 * secilen_kule_index. Dusmana_Don_Kontrol and the AtesTekrarDeneme coroutine later read that same
 * index into this object's own katlar array, so Start has to run before either of them.
 */
using UnityEngine;

public class Dusman_Katlari : MonoBehaviour
{
    public Sprite sp;
    int secilen_kule_index;

    public GameObject[] katlar;

    Game_Maneger gm;
    public int can = 100;

    // Start is called before the first frame update
    void Start()
    {
        gm = new Game_Maneger();
        Dusmana_Don();
    }

    void Basla()
    {

    }

    void Update()
    {
    }
    void Dusmana_Don()
    {
        // GameObject.Find searches active objects by name; if none is found, the GetComponent call
        // on null throws.
        GameMenager gmm = GameObject.Find("GameMenager").GetComponent<GameMenager>();
        int say = gmm.kat_ekleme_noktasi.Length;

        // With the int overload of Random.Range the top is excluded, so with 6 floors the index
        // runs 0 to 5.
        secilen_kule_index = Random.Range(0, gmm.kat_ekleme_noktasi.Length);
        GameObject go = gmm.kat_ekleme_noktasi[secilen_kule_index];
        if (go != null)
        {
            // The part turned here is the grandchild of the first child, so the hierarchy must be
            // at least three levels deep or GetChild throws.
            GameObject secili_kule = gameObject.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject;
            Vector3 difference = go.transform.position - secili_kule.transform.position;
            // Example: a target 1 unit right and 1 unit up gives Atan2(1, 1) = 45 degrees; a
            // target straight below gives -90.
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            secili_kule.transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
        }
    }

    void Dusmana_Don_Kontrol()
    {
        if (katlar[secilen_kule_index] != null)
        {
            // Unlike Dusmana_Don, this turns the direct first child.
            GameObject secili_kule = gameObject.transform.GetChild(0).gameObject;

            Vector3 difference = katlar[secilen_kule_index].transform.position - secili_kule.transform.position;
            float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            secili_kule.transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);
        }
    }

    System.Collections.IEnumerator AtesTekrarDeneme()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            if (katlar[secilen_kule_index] != null)
            {
                GameObject go = (GameObject)Resources.Load("mermi2");
                denemeates(go, gameObject);
            }
        }
    }

    private void denemeates(GameObject mermi, GameObject ates_eden_Kule)
    {
        GameObject go = ates_eden_Kule.transform.GetChild(1).GetChild(1).gameObject;

        GameObject Mermi = Instantiate(
            mermi,
            go.transform.position,
            Quaternion.Euler(new Vector3(
                ates_eden_Kule.transform.GetChild(1).gameObject.transform.rotation.x,
                ates_eden_Kule.transform.GetChild(1).gameObject.transform.rotation.y,
                ates_eden_Kule.transform.GetChild(1).gameObject.transform.localEulerAngles.z)
                )
            );
    }
}
