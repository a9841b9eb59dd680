using UnityEngine;
using System.Collections.Generic;

public class narracao : MonoBehaviour {

	public static narracao inst;
	public bool jogando = true;					// a match is on: queued lines play
	private Queue<string> fila = new Queue<string>();
	private float livreEm = 0;					// when the line playing now ends

	void Awake () {
		inst = this;
	}

	public void TocaImportante(string nome) {
		AudioClip clip = SoundManager.LoadFromGroup(nome);
		SoundManager.PlaySFX(clip);
		livreEm = Time.time + clip.length;
	}

	public void QueuePraTocar(string nome) {
		fila.Enqueue(nome);
	}

	void Update () {
		if (jogando && fila.Count > 0 && Time.time >= livreEm) {
			TocaImportante(fila.Dequeue());
		}
	}
}
