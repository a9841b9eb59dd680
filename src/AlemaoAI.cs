/*
 * An AI opponent that each frame moves toward a target: a random entry of AtacantePositions,
 * re-picked every 3.35 s, or the ball object while it is the boleiro. Speed lives in acceleration
 * and speedLimit, which coroutines step from zero (1.05 s) to half (5 s) to full, while
 * FixedUpdate enforces them through CharacterMotor. On touching a "Pickup" object it either calls
 * PassaPraTras when facing away from GolDoBrasil or kicks toward it. While cf reports TaNoGol
 * without GolBrasil it only cheers.
 */
using UnityEngine;
using System.Collections;

public class AlemaoAI : MonoBehaviour 
{

	public GameObject attackBounds;				// reference to child gameobject with trigger
	public Animator animatorController;
	/// <summary>
	/// Only assigned when attackBounds is set; Update skips ball handling when it is null.
	/// </summary>
	private TriggerParent attackTrigger;

	private PlayerMove playerMove;
	private CharacterMotor characterMotor;
	
	public GameObject target;
	public GameObject Bola;
	public PulaProGol BolaPG;
	public GameObject AtrasJogador;
	public GameObject[] AtacantePositions;
	public GameObject[] ZagaPositions;
	private float timeOfThrow = 0;
	private float timeOfDecision = 0;
	public float kickspeed;
	public GameObject GolDoBrasil;
	
	
	public float TrueAceleration = 45f;				// speed up rate
	private float acceleration = 35f;				// speed up rate
	public float deceleration = 8f;				// slow down rate
	
	public float rotateSpeed = 1.7f;				// turning rate
	[HideInInspector]
	public float speedLimit = 10f;
	public float TruespeedLimit = 13f;
	
	public float pushForce = 10f;				// push power on contact
	public float pushHeight = 7f;				// push height on contact
	
	public int attackDmg = 1;
	
	public bool chase=true;
	private CameraFollow cf;

	
	private bool ignoreY = true;
	private bool ParadoCone = false;
	public bool boleiro = false;
	bool Cheering = false;
	
	
	// Use this for initialization
	void Awake () 
	{
		cf = Camera.main.GetComponent<CameraFollow>();
		characterMotor = GetComponent<CharacterMotor>();
		if (attackBounds)
		{
			attackTrigger = attackBounds.GetComponent<TriggerParent>();
		}
		
		animatorController.SetBool("Grounded", true);
		
		timeOfThrow = Time.time;
		timeOfDecision = Time.time;
		
		if (!boleiro) {
			PickNewPosition();
		}
		
		STAPH();
	}
	
	void TrueSpeed() {
		acceleration = TrueAceleration;
		speedLimit = TruespeedLimit;		
	}
	void ParadoAi() {
		acceleration = 0;
		speedLimit = 0;
	}
	
	void STAPH() {
		acceleration = 0;
		speedLimit = 0;	
		
		// Each call starts its own timer chain, so overlapping calls can restore speed at
		// different moments.
		StartCoroutine(WaitToStart());
	}
	
	IEnumerator WaitToStart() {
		yield return new WaitForSeconds(1.05f);
		
		HalfSpeed();
	}
	
	public void HalfSpeed() {
		acceleration = TrueAceleration/2;
		speedLimit = TruespeedLimit/2;
		
		StartCoroutine(BackToRegularSpeed());
	}
	
		
	IEnumerator BackToRegularSpeed() {
		yield return new WaitForSeconds(5f);
		
		TrueSpeed();
	}
	
	
	
	void PickNewPosition() {
		
		target = AtacantePositions[Random.Range(0, AtacantePositions.Length)];
		
	}
	
	public void ViraBoleiro() {
		
		
	// Keeps one holder per ball: the previous AlemaoAI loses its flag before this one takes it.
	if (BolaPG.boleiro != this) {
			if (BolaPG.boleiro) {
			BolaPG.boleiro.boleiro = false;
			}
			boleiro = true;
			BolaPG.boleiro = this;
			target = BolaPG.gameObject;
		
	}
		
	}
	
	void Update()
	{
		
		// Until BrasilTocou is set, speed is forced back to zero every frame, overriding any
		// coroutine that raised it.
		if (!BolaPG.BrasilTocou && speedLimit >0) {
					
		ParadoAi();
		}
		
	
		
		if (!boleiro) {
			// The three rolls below are independent; if both HalfSpeed and STAPH fire, STAPH's
			// zero wins until its own 1.05 s delay ends.
			if (timeOfDecision + 3.35f < Time.time) {
				
			ParadoCone = false;
			
			timeOfDecision = Time.time;
			
			
			PickNewPosition();
			
			// randomly halve the speed with a 20% chance
			if (Random.value < .2) { HalfSpeed(); }
			
			//parar com probabilidade de 10%
			if (Random.value < .1) { STAPH(); }
			
			//parar até a próxima decisão com probabilidade de 10%
			if (Random.value < .1) { ParadoCone = true; }
			}
		}
		
		// Returning here keeps MoveTo from reading the null target.
		if (ParadoCone) {
			target = null;
			if (animatorController) animatorController.SetFloat("DistanceToTarget", 0);
			return;
		}
		
		if(cf.TaNoGol && !cf.GolBrasil) {
			if(!Cheering) {
				animatorController.SetBool("Cheering",true);
				Cheering = true;
			}
			return;
		}
		if(Cheering) {
			animatorController.SetBool("Cheering",false);
			Cheering = false;
			// Restarts the stop, half, full sequence once cheering ends.
			STAPH();
		}
		if (chase)
		{
			characterMotor.MoveTo(target.transform.position, acceleration, 0.1f, ignoreY);
			if (animatorController) animatorController.SetFloat("DistanceToTarget", 1f);
		}
		else
		{
			if (animatorController) animatorController.SetFloat("DistanceToTarget", 0f);
		}
	
		if (attackTrigger)
		{
			if (attackTrigger.collided && attackTrigger.hitObject.tag == "Pickup")
			{
				
				ViraBoleiro();
				Debug.Log("TesteAlemao"+transform.rotation.y);
				
				// Facing away from Brazil's goal, he puts the ball behind him; else he shoots.
				if (Vector3.Dot(transform.forward, GolDoBrasil.transform.position - transform.position) < 0) {
					
					BolaPG.PassaPraTras(AtrasJogador);
				} else 
				
				
				if (timeOfThrow + 0.15f < Time.time)
				{
					ShootBola(attackTrigger.hitObject);//attack
					
					float randomNumber = Random.value;
					// Roughly 30% DistanceBasedPula, 10% Pula (0.3 to 0.4), else no call.
					if(randomNumber < .3) {
						BolaPG.DistanceBasedPula();
					} else if (randomNumber < .4) {
						BolaPG.Pula();
					}
				}
				
				
			}
		}
	}

	void OnCollisionEnter(Collision collision)
  {
		// Unlike the trigger path, a collision never calls ViraBoleiro and always follows a kick
		// with DistanceBasedPula.
		if(cf.TaNoGol) return;
      if (collision.gameObject.tag == "Pickup")
      {

				
				if (Vector3.Dot(transform.forward, GolDoBrasil.transform.position - transform.position) < 0) {
					
					BolaPG.PassaPraTras(AtrasJogador);
				} else 

				if (timeOfThrow + 0.15f < Time.time)
				{
					ShootBola(collision.gameObject);
					BolaPG.DistanceBasedPula();
				}

      }
   
  }
	

	void ShootBola(GameObject bola)
	{
		if(cf.TaNoGol) return;
		timeOfThrow = Time.time;
		
		//direction from the ball to the goal
		Vector3 shootdirection = (GolDoBrasil.transform.position - bola.transform.position).normalized;
		// Setting y after normalizing adds lift: a flat direction (1,0,0) becomes (1,1,0), a 45
		// degree kick with kickspeed both forward and up.
		shootdirection.y = 1;
		Debug.Log("shootdirection"+shootdirection);
		// VelocityChange ignores the ball's mass.
		bola.rigidbody.AddForce(shootdirection*kickspeed, ForceMode.VelocityChange);
	}

	


    void FixedUpdate()
    {
        // Runs even while stopped, so a zero speedLimit brakes the motor.
        characterMotor.ManageSpeed(deceleration, speedLimit, ignoreY);
        characterMotor.RotateToVelocity(rotateSpeed, ignoreY);
		
    }

}
