/*
 * A tower weapon that turns its barrel toward an enemy the player has picked and fires a
 * "mermi_alevtopu" projectile, loaded from Resources, about every AtisSaniyesi seconds. Update
 * reads the first touch and stores a point raycast in hit. The input handlers then use that shared
 * result to open or close this tower's selection, spend a stored shield or heal bonus on it, or
 * choose an enemy target. FixedUpdate reads the chosen target from SecilenKule and does the aiming
 * and shot timing, so RaykestBul must run before the handlers in each frame.
 */
using UnityEngine;

public class BenSilah_alevtopu : MonoBehaviour 
{ 
	public float AtisSaniyesi; 
	public GameObject GovdeAnimasyonu;
	private Animator m_Animator;
	bool atis_dongusu = true;
	bool hedefvarmi = true;
	
	private GameMenager gm;
 	private int secilen_kule_index;
	/// <summary>
	/// Transform of the enemy being aimed at. It stays null until an enemy is picked. A destroyed
	/// enemy compares equal to null under Unity's overloaded operator, so aiming and firing stop.
	/// </summary>
	Transform SecilenKule;
	System.Collections.Generic.List<GameObject> myGm;
	GameObject silah;
	/// <summary>
	/// Time since the last aim step; aiming runs only once this passes 0.05. With a 0.02 s fixed
	/// step it reads 0, 0.02, 0.04, 0.06, so an aim step happens every third step.
	/// </summary>
	float detatimeKontrolu;

	/// <summary>
	/// Shot timer. It grows on every fixed step, with or without a target, but is only compared
	/// during aim steps, so a shot can land up to one aim period after AtisSaniyesi is reached.
	/// </summary>
	float time;
	/// <summary>
	/// True while the tower is open for choosing a target and its highlight sprite is shown.
	/// </summary>
	bool buKuleSecildimi;

	GameObject aktifresmi;
	
	/// <summary>
	/// Latest point-raycast result, read by every input handler called in the same Update.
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
	        	// The Lerp factor is deltaTime*40, e.g. 0.02*40 = 0.8, so each aim step closes 80%
	        	// of the remaining turn. An enemy up and to the right at (+1,+1) gives Atan2 = 45
	        	// degrees about z.
	        	silah.transform.rotation = Quaternion.Lerp(silah.transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 40);
			detatimeKontrolu = 0f;

		    	if (time >= AtisSaniyesi)
		    	{
				time = 0;
		    		// The prefab is loaded by path on every shot.
		    		GameObject mermi1 = (GameObject)Resources.Load("mermiler/mermi_alevtopu");
		    		Ates(mermi1,gameObject);
		    	}		
		}

		time += Time.deltaTime;
		detatimeKontrolu += Time.deltaTime;
	} 
	
	// Update is called once per frame
	void Update () 
	{
		// Touch is handled only while GameManagerButons.isPause is true, and only the first touch
		// is read.
		if(GameManagerButons.isPause)
		{
			if(Input.GetMouseButtonDown(0)){ }
			
			if(Input.touchCount > 0)
			{
				Touch touch = Input.touches[0];
				if(touch.phase == TouchPhase.Began)
				{
					// KulelerTiklandi runs first and clears the selection only when the tap hits
					// nothing. A tap on an enemy therefore keeps the flag, and
					// HedefKulereTiklandimi can use it right after.
					RaykestBul();
					KulelerTiklandi();
					HedefKulereTiklandimi();
				}
				else if(touch.phase == TouchPhase.Moved)
				{
					// Dragging onto the tower opens it, and dragging on to an enemy in the same
					// gesture picks that enemy.
					RaykestBul();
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
		// A zero direction with zero distance makes this a point test under the screen position
		// converted to world space. An empty result tests false. It reads Input.mousePosition, not
		// touch.position.
		hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0);

	}

	private void ParmakDolasiyor()
	{
		if (hit)
		{
            		// The weapon's grandparent is taken as its tower. Hovering over it only opens
            		// selection and never closes it.
            		if (hit.transform.gameObject.transform.GetInstanceID() == gameObject.transform.parent.parent.GetInstanceID())// benim icin iceride mi acikmi ?
			{
				buKuleSecildimi = true;
				ArkaPlanAktif();
			}
		}
	}

	private void HedefKulereTiklandimi()
	{
	        // Acts only on an object tagged "Dusman" while this tower's own flag is set.
	        if(hit && hit.transform.gameObject.transform.tag == "Dusman" && buKuleSecildimi == true)
	        {
	          if(SecilenKule != null)
	          {
	             // A different enemy replaces the target without restarting the shot timer.
	             // Tapping the current target again only closes selection.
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
		     // On the first target the timer restarts, so the first shot waits a full
		     // AtisSaniyesi.
		     time = 0f;
	             DusmaniSec(hit.transform.gameObject);
	          }
		  
		  // Resetting before setting keeps an unconsumed "basla" trigger from stacking. The
		  // Animator sits on the enemy's second child.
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
                			// Looked up by name on each tap. The object named "GameMenager" must
                			// exist, or the next line throws.
                			GameObject gm_ = GameObject.Find("GameMenager");
        			        // -1 toggles selection, 0 places a shield and 1 heals; any other value
        			        // makes this tap do nothing.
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
					        // The effect is parented to the tower so it follows the tower and goes
					        // away with it.
					        GameObject go = Instantiate (prefab, gameObject.transform.parent.parent.position, Quaternion.identity);
						go.transform.parent = gameObject.transform.parent.parent.transform;					
					
						// time baslat
				                gm_.GetComponent<GameMenager>().TimerBgTemizle();
				                gm_.GetComponent<GameMenager>().TimerlerBaslat();

						// Going back to -1 makes the next tower tap toggle selection instead of
						// spending another bonus. PlayerPrefs.GetFloat returns 0 for a missing
						// key, so an unset count drops to -1.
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

					// Heals the tower by half its maximum through its kat_deneme component (the argument is
					// not used).
					gameObject.transform.parent.parent.GetComponent<kat_deneme>().IlestirIksir(37f);

					gm_.GetComponent<GameMenager>().selectedBonusIndex = -1;
					// One stored "iksir" is used up in the same way as "koruma" above.
					PlayerPrefs.SetFloat("iksir", PlayerPrefs.GetFloat("iksir") - 1);
				        gm_.GetComponent<GameMenager>().BonusGoster();	
        				}
				}
        		}
		}
		else
		{
			// Nothing was hit, so a tap on empty space closes this tower's selection.
			buKuleSecildimi = false;
			ArkaPlanPasif();
		}
	}

	private void DusmaniSec(GameObject go)
	{
		// Choosing a target also closes selection, so another retarget needs a fresh tap on the
		// tower.
		SecilenKule = go.transform;
		atis_dongusu = true;
		buKuleSecildimi = false;
		ArkaPlanPasif();
	}

	void ArkaPlanPasif()
	{
                // Find runs on every call and looks only among the tower's direct children. A
                // missing "ana_aktif_bg" makes .gameObject throw.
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
		// The projectile appears at the first child of the barrel child and gets its target before
		// it is rotated.
		GameObject go = Instantiate(mermi, gameObject.transform.GetChild(0).GetChild(0).position, Quaternion.identity);
		go.GetComponent<BenMermi_alevtopu>().hedef = SecilenKule;

		Don(SecilenKule, go);
	}

	void Don(Transform donulecekNesne, GameObject donecekNesne)
	{
		try
		{
	        	// Points the object's x axis at the target by rotating it about z. Any exception,
	        	// such as from a null target, is caught and leaves the rotation as it was.
	        	Vector3 dir = donulecekNesne.transform.position - donecekNesne.transform.position;
	       	 	float angle = Mathf.Atan2(dir.y,dir.x) * Mathf.Rad2Deg;
	        	donecekNesne.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}
		catch (System.Exception)
		{	
		}
	}

}
