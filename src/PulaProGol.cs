using UnityEngine;

public class PulaProGol : MonoBehaviour {

	public AlemaoAI boleiro;					// the German who holds the ball
	public bool BrasilTocou;					// Brazil's player has touched the ball
	public GameObject GolDoBrasil;
	public float pulo = 4f;						// upward velocity change of a jump
	public float puloPorDistancia = 0.1f;		// upward velocity change per unit of distance to Brazil's goal
	private CameraFollow cf;

	void Start () {
		cf = Camera.main.GetComponent<CameraFollow>();
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Player") {
			BrasilTocou = true;
			cf.BarreiraEsperaChuteBrasil.SetActive(false);
		}
	}

	public void PassaPraTras(GameObject atras) {
		transform.position = atras.transform.position;
		rigidbody.velocity = Vector3.zero;
	}

	public void Pula() {
		rigidbody.AddForce(Vector3.up * pulo, ForceMode.VelocityChange);
	}

	public void DistanceBasedPula() {
		float distancia = Vector3.Distance(transform.position, GolDoBrasil.transform.position);
		rigidbody.AddForce(Vector3.up * (distancia * puloPorDistancia), ForceMode.VelocityChange);
	}
}
