/*
 * A tower weapon that, after the player assigns it an enemy, keeps turning its barrel toward that
 * enemy and fires a "mermi_elektrik" projectile from Resources about every AtisSaniyesi seconds.
 * Update looks at the first touch, stores a point raycast in hit, and calls handlers that read it.
 * They toggle this tower's selection, spend a shield or heal bonus on the tower, or set
 * SecilenKule to a tapped enemy. FixedUpdate aims at SecilenKule and times shots, and hit must be
 * refreshed by RaykestBul before any handler reads it.
 */
using UnityEngine;

public class BenSilah_elektrik : MonoBehaviour 
{ 
	public float AtisSaniyesi; 
	public GameObject GovdeAnimasyonu;
	private Animator m_Animator;
	bool atis_dongusu = true;
	bool hedefvarmi = true;
	
	private GameMenager gm;
 	private int secilen_kule_index;
	/// <summary>
	/// Current enemy target. It is null before one is picked, and it compares as null once
	/// destroyed, which halts aiming.
	/// </summary>
	Transform SecilenKule;
	System.Collections.Generic.List<GameObject> myGm;
	GameObject silah;
	/// <summary>
	/// Aim throttle: past 0.05 it triggers an aim step and resets. At a 0.02 s fixed step that is
	/// every third step.
	/// </summary>
	float detatimeKontrolu;

	/// <summary>
	/// Seconds toward the next shot. It is checked only on aim steps, so the real interval can
	/// exceed AtisSaniyesi by up to one aim period.
	/// </summary>
	float time;
	/// <summary>
	/// Whether this tower is waiting for an enemy tap, mirrored by its highlight sprite.
	/// </summary>
	bool buKuleSecildimi;

	GameObject aktifresmi;
	
	/// <summary>
	/// Point-raycast result used by the handlers within one Update.
	/// </summary>
	private RaycastHit2D hit;

	// Use this for initialization
	void Start () 
	{
		myGm = new System.Collections.Generic.List<GameObject>();
	}
	
	void FixedUpdate()
	{
		if (SecilenKule != null && detatimeKontrolu > 0.05f)
		{
			silah = gameObject.transform.GetChild(0).gameObject;
			
	        	Vector3 dir = SecilenKule.transform.position - silah.transform.position;
	       	 	float angle = Mathf.Atan2(dir.y,dir.x) * Mathf.Rad2Deg;
	        	// A factor of deltaTime*40 (0.8 at a 0.02 s step) moves the barrel 80% of the
	        	// remaining way each aim step. The direction (+1,+1) gives 45 degrees about z.
	        	silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40);
			detatimeKontrolu = 0f;

		    	if (time >= AtisSaniyesi)
		    	{
				time = 0;
		    		// Loaded by Resources path for every shot.
		    		GameObject mermi1 = (GameObject)Resources.Load("mermiler/mermi_elektrik");
		    		Ates(mermi1,gameObject);
		    	}		
		}

		time += Time.deltaTime;
		detatimeKontrolu += Time.deltaTime;
	} 
	
	// Update is called once per frame
	void Update () 
	{
		// Taps are read only while GameManagerButons.isPause is true, and from the first touch
		// only.
		if(GameManagerButons.isPause)
		{
			if(Input.GetMouseButtonDown(0)){ }
			
			if(Input.touchCount > 0)
			{
				Touch touch = Input.touches[0];
				if(touch.phase == TouchPhase.Began)
				{
					RaykestBul();
					// Order matters: the tower handler leaves selection set for a hit on an enemy,
					// so the enemy handler can still act on it.
					KulelerTiklandi();
					HedefKulereTiklandimi();
				}
				else if(touch.phase == TouchPhase.Moved)
				{
					RaykestBul();
					// Sliding onto the tower opens it, and sliding on to an enemy then picks it.
					ParmakDolasiyor();
					HedefKulereTiklandimi();
				}
				else if(touch.phase == TouchPhase.Canceled)
				{
				}
				else if(touch.phase == TouchPhase.Ended)
				{
		
				}
			}
		}
	}

	private void RaykestBul()
	{
		// With zero direction and zero distance the ray is a point test under Input.mousePosition
		// in world space. A miss tests false.
		hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0);

	}

	private void ParmakDolasiyor()
	{
		if (hit)
		{
            		// The weapon's grandparent is taken as its tower. Hovering only ever opens
            		// selection.
            		if (hit.transform.gameObject.transform.GetInstanceID() == gameObject.transform.parent.parent.GetInstanceID())// benim icin iceride mi acikmi ?
			{
				buKuleSecildimi = true;
				ArkaPlanAktif();
			}
		}
	}

	private void HedefKulereTiklandimi()
	{
	        // Requires a "Dusman" tag on the hit and this tower's flag set.
	        if(hit && hit.transform.gameObject.transform.tag == "Dusman" && buKuleSecildimi == true)
	        {
	          if(SecilenKule != null)
	          {
	             // Another enemy becomes the target with the shot timer kept. The same enemy only
	             // closes selection.
	             if(hit.transform.gameObject.transform.transform.GetInstanceID() != SecilenKule.GetInstanceID()){
	               DusmaniSec(hit.transform.gameObject);
	             }
	             else{
	               buKuleSecildimi = false;
	               ArkaPlanPasif();
	             }
	          }
	          else
	          {
		     // Zeroing the timer makes the first shot wait a full AtisSaniyesi.
		     time = 0f;
	             DusmaniSec(hit.transform.gameObject);
	          }
		  
		  // Reset then set gives one "basla" per pick on the enemy's second child Animator.
		  hit.transform.GetChild(1).GetComponent<Animator>().ResetTrigger("basla");
       		  hit.transform.GetChild(1).GetComponent<Animator>().SetTrigger("basla");					  
	        } 
	}

	private void KulelerTiklandi()
	{
	        if(hit)
	        {
			// secili kule mi kontrol ediyoruz
			GameObject tiklanilanKule = hit.transform.gameObject;
			if (tiklanilanKule.transform.GetInstanceID() == gameObject.transform.parent.parent.GetInstanceID())
	        	{
				if (buKuleSecildimi) // acik ise kapat
				{
					buKuleSecildimi = false;
					ArkaPlanPasif();
				}
				else
				{	
                			// Looked up by name each tap, and it must exist for the next line to
                			// work.
                			GameObject gm_ = GameObject.Find("GameMenager");
        			        // -1 toggles selection, 0 spends a shield, 1 a heal. Other values do
        			        // nothing here.
        			        int bonus = gm_.GetComponent<GameMenager>().selectedBonusIndex;

					// bonuslardan birini kulande kullandim mı 
					// eger -1 ise, kalkana tiklanmamis demek, acik kapali durumu gecerlidir
					if(bonus == -1)
					{
						buKuleSecildimi = true; // acik yap					
						ArkaPlanAktif();
					}
					else if(bonus == 0) // kalkan kullandim
        				{
					        string efek = "efekler/koruma";
					        GameObject prefab = (GameObject)Resources.Load(efek);
					        // The effect is parented to the tower, so it moves and is destroyed
					        // with it.
					        GameObject go = Instantiate (prefab, gameObject.transform.parent.parent.position, Quaternion.identity);
						go.transform.parent = gameObject.transform.parent.parent.transform;					
					
						// time baslat
				                gm_.GetComponent<GameMenager>().TimerBgTemizle();
				                gm_.GetComponent<GameMenager>().TimerlerBaslat();

						// Returning to -1 leaves bonus mode. A missing "koruma" key reads 0, so
						// the saved count becomes -1.
						gm_.GetComponent<GameMenager>().selectedBonusIndex = -1;
						PlayerPrefs.SetFloat("koruma", PlayerPrefs.GetFloat("koruma") - 1);
				                gm_.GetComponent<GameMenager>().BonusGoster();
        				}
					else if(bonus == 1) // iylestir kullandim
        				{
				        string efek = "efekler/iylestir";
				        GameObject prefab = (GameObject)Resources.Load(efek);
				        GameObject go = Instantiate (prefab, gameObject.transform.parent.parent.position, Quaternion.identity);
					go.transform.parent = gameObject.transform.parent.parent.transform;

				        gm_.GetComponent<GameMenager>().TimerBgTemizle();
				        gm_.GetComponent<GameMenager>().TimerlerBaslat();

					// Heals the tower by half its maximum (the argument is not used), then uses up one
					// stored "iksir".
					gameObject.transform.parent.parent.GetComponent<kat_deneme>().IlestirIksir(37f);

					gm_.GetComponent<GameMenager>().selectedBonusIndex = -1;
					PlayerPrefs.SetFloat("iksir", PlayerPrefs.GetFloat("iksir") - 1);
				        gm_.GetComponent<GameMenager>().BonusGoster();	
        				}
				}
        		}
		}
		else
		{
			// Tapping empty space deselects this tower.
			buKuleSecildimi = false;
			ArkaPlanPasif();
		}
	}

	private void DusmaniSec(GameObject go)
	{
		// Setting a target also ends selection, so the tower must be tapped again before another
		// pick.
		SecilenKule = go.transform;
		atis_dongusu = true;
		buKuleSecildimi = false;
		ArkaPlanPasif();
	}

	void ArkaPlanPasif()
	{
                // Finds "ana_aktif_bg" among the tower's direct children on each call. .gameObject
                // throws if it is absent.
                aktifresmi = gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
                aktifresmi.GetComponent<SpriteRenderer>().enabled = false;
	}

	void ArkaPlanAktif()
	{
                aktifresmi = gameObject.transform.parent.parent.transform.Find("ana_aktif_bg").gameObject;
                aktifresmi.GetComponent<SpriteRenderer>().enabled = true;	
	}

	void Ates(GameObject mermi, GameObject ates_eden_Kule)
	{
		// The projectile spawns at the barrel child's first child, and its target is set before it
		// turns.
		GameObject go = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
		go.GetComponent<BenMermi_elektrik>().hedef = SecilenKule;

		Don(SecilenKule, go);
	}

	void Don(Transform donulecekNesne, GameObject donecekNesne)
	{
		try
		{
	        	// Faces the object's x axis at the target with a z rotation. A thrown exception,
	        	// such as from a null target, is discarded and the rotation is left alone.
	        	Vector3 dir = donulecekNesne.transform.position - donecekNesne.transform.position;
	       	 	float angle = Mathf.Atan2(dir.y,dir.x) * Mathf.Rad2Deg;
	        	donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}
		catch (System.Exception)
		{	
		}
	}

}
