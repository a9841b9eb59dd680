/*
 * Awake records the starting position and rotation; RestartP restores both and zeroes any
 * rigidbody's velocity.
 */
using UnityEngine;

public class RestartPosition : MonoBehaviour {

	private Vector3 posicao;
	private Quaternion rotacao;

	void Awake () {
		posicao = transform.position;
		rotacao = transform.rotation;
	}

	public void RestartP () {
		transform.position = posicao;
		transform.rotation = rotacao;
		if (rigidbody) {
			rigidbody.velocity = Vector3.zero;
		}
	}
}
