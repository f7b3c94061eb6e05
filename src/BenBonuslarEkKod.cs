using UnityEngine;

/// <summary>
/// Empty component with no per-frame behaviour yet.
/// </summary>
public class BenBonuslarEkKod : MonoBehaviour { 
	// Use this for initialization
	void Start () {

		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
