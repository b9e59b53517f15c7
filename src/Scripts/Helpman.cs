/*
 * A pooled rescuable character that moves toward lower z each physics step and blinks a help sign
 * chosen by language. A trigger tagged "Boader" reports a rescue to the GameController and
 * despawns it. Damage speeds it up, and at zero health it reports a death to GameplayController,
 * blinks for one second, then despawns.
 */
using UnityEngine;
using PathologicalGames;

public class Helpman : MonoBehaviour {

	public float health;

	private float playHealth;

	public Renderer helpmanRenderer;
	public Renderer helpCharRenderer;
	public Renderer helpCharZhRenderer;
	public Renderer helpCharKoRenderer;
	private Renderer playHelpCharRenderer;

	private bool onDead;
	private bool onDeadAnime;

	public GameObject effAseObj;

	private float helpCharTimer;
	private float helpCharNextTime;
	private float timer;
	private float nextTime;

	private float posZ;
	private bool onMove;
	private float moveValue;

	/// <summary>
	/// Pooled instances are reused, so every field, the tag and the renderers are reset on each
	/// spawn.
	/// </summary>
	void OnSpawned(){
		transform.gameObject.tag = "Helpman";
		helpmanRenderer.enabled = true;
		helpCharRenderer.enabled = false;
		helpCharZhRenderer.enabled = false;
		helpCharKoRenderer.enabled = false;
		if(ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED || ApplicationController.language == Const.Language.CHINESE_TRADITIONAL){
			playHelpCharRenderer = helpCharZhRenderer;
		}else if (ApplicationController.language == Const.Language.KOREAN){
			playHelpCharRenderer = helpCharKoRenderer;
		}else{
			playHelpCharRenderer = helpCharRenderer;
		}
		playHealth = health;
		effAseObj.SetActive(false);
		Animation anim = gameObject.GetComponent<Animation>();
		// Undoes the faster walk set by TakeDamage on an earlier life.
		anim["Walk"].speed = 1;
		moveValue = 0.05f;
		onDead = false;
		onDeadAnime = false;
		onMove = true;
		gameObject.GetComponent<Animation>().Play("Walk");
		posZ = this.transform.position.z;
		helpCharTimer = 0;
		helpCharNextTime = 0;
	}

	// Update is called once per frame
	protected virtual void FixedUpdate () {
		// helpCharNextTime starts at 0 and grows by 1.5, so the sign toggles on the first step and
		// then roughly every 1.5 seconds.
		helpCharTimer += Time.deltaTime;
		if(helpCharTimer > helpCharNextTime){
			playHelpCharRenderer.enabled = !playHelpCharRenderer.enabled;
			helpCharNextTime += 1.5f;
		}
		if(onMove){
			// Moves 0.05 units per fixed step, or 0.1 after any damage.
			posZ -= moveValue;
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, posZ);
		}
		if(onDeadAnime){
			timer += Time.deltaTime;
			// Blinks every 0.1 seconds and despawns once a full second has passed.
			if(timer > nextTime){
				helpmanRenderer.enabled = !helpmanRenderer.enabled;
				nextTime += 0.1f;
			}
			if(timer >= 1.0f){
				PoolManager.Pools["Enemy"].Despawn(this.transform);
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Boader"){
			// Status change. Accident help.
			onMove = false;
			gameObject.GetComponent<Animation>().Stop();
			GameObject.FindWithTag("GameController").SendMessage("AddRescuemanProc", this.transform.position);
			PoolManager.Pools["Enemy"].Despawn(this.transform);
		}
	}

	public void TakeDamage()
	{
		// Each hit removes one health. With a health of 3, the third hit kills.
		playHealth--;
		if(!effAseObj.activeSelf){
			effAseObj.SetActive(true);
		}

		Animation anim = gameObject.GetComponent<Animation>();
		anim["Walk"].speed = 3;
		moveValue = 0.1f;
		
		// onDead stops a second death report for later hits.
		if(playHealth <= 0 && !onDead){
			OnDeath();
		}
	}

	public void OnDeath()
	{
		onDead = true;
		transform.gameObject.tag = "DeadHelpman";
		// Status change.
		onMove = false;
		gameObject.GetComponent<Animation>().Stop();

		Transform effect = PoolManager.Pools["Effect"].prefabs["FX_BreakShield"];
		Vector3 effectPos = this.transform.position;
		effectPos.y = 2f;
		effectPos.z -= 1;
		PoolManager.Pools["Effect"].Spawn(effect, effectPos, Quaternion.identity);

		// call GameController method
		GameplayController gameController = GameObject.FindWithTag("GameController").GetComponent<GameplayController>();
		gameController.DeathHelpmanProc();

		// death Helpman Z+1 positon to front Elememt
		Vector3 tempPos = this.gameObject.transform.position;
		tempPos.z += 1.0f;
		this.gameObject.transform.position = tempPos;

		nextTime = 0;
		timer = 0;
		onDeadAnime = true;
	}
}
