/*
 * Animates a gift object. On start it scales to 0.11 and tweens toward the gift position object
 * held by the scene's GameMenager, then pulses its scale on a repeating timer.
 */
using System.Collections;
using UnityEngine;

public class Gift : MonoBehaviour
{
    GameObject toPosition;
    public float spead;
    GameMenager gm;
    // Start is called before the first frame update
    void Start()
    {
        toPosition = GameObject.Find("GameMenager").GetComponent<GameMenager>().GiftPozisyon;
        LeanTween.scale(gameObject, new Vector3(0.11f, 0.11f, 0.11f), 0.5f);
        // spead is the travel time in seconds, not a speed.
        LeanTween.move(gameObject, toPosition.transform.position, spead).setEase(LeanTweenType.easeInSine);
        StartCoroutine(SallaRepead());
    }

    private void Salla()
    {
        LeanTween.scale(gameObject, new Vector3(0.15f, 0.15f, 0.15f), 0.5f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong(1);
    }

    IEnumerator SallaRepead()
    {
        while (true)
        {
            // The loop does not wait for Salla. It schedules it 5 s later and loops again, so the
            // first pulse comes at about 10 s and later ones every 5 s.
            yield return new WaitForSeconds(5f);
            Invoke("Salla",5f);
        }
    }

    void FixedUpdate()
    {
    }
}
