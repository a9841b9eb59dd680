/*
 * Moves a match camera toward the player or the ball, and runs the match clock, score, pause,
 * half-time and game-over flow. Each frame, Update picks the target, offset and speed.
 * SmoothFollow then moves the camera, and SmoothLookAt or LookAt turns it. The CountSeconds
 * coroutine counts seconds only while BolaPG.BrasilTocou is set, and triggers half-time or the end
 * of the match. Goal handlers and the half-time and game-over coroutines set TaNoGol, which keeps
 * the camera on the ball and blocks repeat goals until RestartBola clears it after a fade.
 */
using UnityEngine;
using System.Collections;
using System;

	public class CameraFollow: MonoBehaviour
	{
			public Transform target;
			/// <summary>
			/// Update overwrites this every frame with one of the three offsets below, so values
			/// set here do not last while a target is assigned.
			/// </summary>
			public Vector3 targetOffset = new Vector3( 0.0f, 3.5f, 7.0f );
			public Vector3 targetOffsetPlayer = new Vector3( 0.0f, 3.5f, 7.0f );
			public Vector3 targetOffsetBola = new Vector3( 0.0f, 3.5f, 7.0f );
			public Vector3 targetOffsetGol = new Vector3( 0.0f, 3.5f, 7.0f );

			public float followSpeed = 6;
			public float inputRotationSpeed = 100f;
			public float rotateDamping = 100f;
			public bool lockRotation;
			public bool mouseFreelook;
			public GameObject waterFilter;
			public string[] avoidClippingTags;
			/// <summary>
			/// Scratch transform created in Awake, where SmoothFollow computes the offset position
			/// before the camera eases toward it.
			/// </summary>
			private Transform followTarget;
			private bool camColliding;
			public GameObject Player;
			public GameObject MeioDeCampo;
			public GameObject Bola;
			public PulaProGol BolaPG;
			public SceneFadeInOut fade;
			public RestartPosition[] jogadores;
			[HideInInspector]
			public bool TaNoGol = false;
			public bool GolBrasil = false;
			public UILabel golslabel;
			public UILabel golslabelgameover;
			public UILabel timerlabel;
			public UILabel tempolabel;
			
			public int GolsDaAlemanha = 0;
			public int GolsDoBrasil = 0;
			/// <summary>
			/// Counted seconds shown as seconds/3 minutes, so 135 counted seconds display as 45:00.
			/// </summary>
			public int seconds;
			bool IntervaloPassou;
			public GameObject BarreiraEsperaChuteBrasil;
			public GameObject IntervaloDeJogo;
			public GameObject GameOver;

			private bool foiProIntervalo;
			private bool pauseEnabled;
			private bool AcabouJogo;

			void Awake(){
				followTarget = new GameObject().transform;
				followTarget.name = "Camera Target";
				
				if( waterFilter ){
					waterFilter.renderer.enabled = false;
				}
				
				if( !target )
				{
						Debug.LogError( "'CameraFollow script' has no target assigned to it", transform );
				}


				StartCoroutine("CountSeconds");

				narracao.inst.TocaImportante("NarInicioDeJogo");
				narracao.inst.QueuePraTocar("ComInicioJogo");


			    // Zero damping makes Update use an instant LookAt instead of SmoothLookAt.
			    if( mouseFreelook ){
					rotateDamping = 0;
				}
			}
			
			void Update(){
				if( !target ){
					return;
				}
				// With the ball 10 units from the player, the camera follows the player at speed
				// 5; at 20 units it follows the ball at speed 3.
				float dist = Vector3.Distance(Bola.transform.position, Player.transform.position);


				if(TaNoGol){
					followSpeed = 6;
					target = Bola.transform;
					targetOffset = targetOffsetGol;
				}
				else if(dist < 15f){
					followSpeed = 5;
					target = Player.transform;
					targetOffset = targetOffsetPlayer;
				}
				else {
					followSpeed = 3;
					target = Bola.transform;
					targetOffset = targetOffsetBola;
				}


				SmoothFollow();

				// Slerp clamps t to 1, so with the default damping of 100 at 60 fps (t≈1.67) the
				// turn is effectively instant.
				if( rotateDamping > 0.0f ){
					SmoothLookAt();
				}
				else{
					transform.LookAt( target.position );
				}
			}

			IEnumerator CountSeconds()
			{
				seconds = 0;
				
				while (true) {
					float timer = 0;
					// Waits about one second of scaled time; while paused, timeScale is 0, so the
					// clock stalls.
					while (timer < 1) {
						yield return 0;
						timer += Time.deltaTime;
					}
					if(BolaPG.BrasilTocou){
						seconds++;
						timerlabel.text = seconds/3 + ":00";
						// Integer division makes this true for seconds 135, 136 and 137, so the
						// flags in ChamaIntervalo and AcabaJogo stop repeats. AcabaJogo only fires
						// once VoltaDoIntervalo has set the label to "2".
						if(seconds/3 == 45){
							if(!IntervaloPassou)
								ChamaIntervalo();
							if(tempolabel.text == "2" && !AcabouJogo)
								AcabaJogo();
						}
					}
				}
			}

			/// <summary>
			/// Toggling also mutes audio, while Pause leaves the volume as it is.
			/// </summary>
			public void TogglePauseMenu(){
				if(pauseEnabled == true){
					pauseEnabled = false;
					Time.timeScale = 1f;
					AudioListener.volume = 1f;
				}
				else if(pauseEnabled == false){
					pauseEnabled = true;
					AudioListener.volume = 0f;
					Time.timeScale = 0f;
				}
			}
			public void VoltaDoIntervalo(){
				TaNoGol = false;
				IntervaloPassou = true;
				tempolabel.text = "2";
				seconds = 0;
				// Unpause runs in the same frame, so this scaled-time wait still progresses.
				StartCoroutine(RestartBola(.2f));
				IntervaloDeJogo.SetActive(false);
				Unpause();
				narracao.inst.TocaImportante("ComecouSegundoTempo");
			}
			
			public void JogaInfinito(){
				TaNoGol = false;
				IntervaloPassou = true;
				tempolabel.text = "3";
				// At 180 seconds the display reads 60:00 and never returns to 45 again, so the
				// match never ends.
				seconds = 180;
				StartCoroutine(RestartBola(.2f));
				GameOver.SetActive(false);
				Unpause();
				narracao.inst.TocaImportante("ContinuaramJogando");
			}

			public void Unpause(){
				pauseEnabled = false;
				Time.timeScale = 1f;
				AudioListener.volume = 1f;
			}
			
			public void Pause(){
				pauseEnabled = true;
				Time.timeScale = 0f;
			}

			public void AcabaJogo(){
				if(AcabouJogo) return;
				AcabouJogo = true;
				if(UnityEngine.Random.value < .5){
					narracao.inst.TocaImportante("NarFimDeJogo");
				}
				else{
					narracao.inst.TocaImportante("ComFimJogo");
				}
				StartCoroutine(GameOverChama (2));
			}

			public void ChamaIntervalo(){
				if(foiProIntervalo) return;
				foiProIntervalo = true;
				StartCoroutine(Intervalo (2));
			}

			/// <summary>
			/// Clearing BrasilTocou stops the clock until it is set again; GolDoBrasil does not do
			/// this.
			/// </summary>
			public void GolDaAlemanha(){
				if(TaNoGol) return;
				narracao.inst.TocaImportante("NarGolAlemanha");
				narracao.inst.QueuePraTocar("ComPosGol");
				SoundManager.PlaySFX(SoundManager.LoadFromGroup("Apito"));
				SoundManager.PlaySFX(SoundManager.LoadFromGroup("TorcidaGol"));
				BolaPG.BrasilTocou = false;
				BarreiraEsperaChuteBrasil.SetActive(true);
				TaNoGol = true;
				GolBrasil = false;
				GolsDaAlemanha++;
				golslabel.text = "ALE " + GolsDaAlemanha  + " X " + GolsDoBrasil + " BRA";
				golslabelgameover.text = "Alemanha fez " + GolsDaAlemanha + " e o Brasil fez " + GolsDoBrasil + "!!!";
				StartCoroutine(RestartBola(3));
			}
			
			public void GolDoBrasil(){
				if(TaNoGol) return;
				SoundManager.PlaySFX(SoundManager.LoadFromGroup("Apito"));
				SoundManager.PlaySFX(SoundManager.LoadFromGroup("TorcidaGol"));
				TaNoGol = true;
				GolBrasil = true;
				GolsDoBrasil++;
				narracao.inst.TocaImportante("NarGolBrasil");
				golslabel.text = "ALE " + GolsDaAlemanha  + " X " + GolsDoBrasil + " BRA";
				golslabelgameover.text = "Alemanha fez " + GolsDaAlemanha + " e o Brasil fez " + GolsDoBrasil + "!!!";
				StartCoroutine(RestartBola(3));
			}
			
			/// <summary>
			/// With waitTime 2, the fade starts at about 1.33 s, the half-time panel appears at 2
			/// s, and the game pauses at 2.4 s. Setting seconds to -1 makes the next counted tick
			/// show 0.
			/// </summary>
			IEnumerator Intervalo(float waitTime) {
				TaNoGol = true;
				SoundManager.PlaySFX(SoundManager.LoadFromGroup("Apito"));
				if(UnityEngine.Random.value < .5){
					narracao.inst.TocaImportante("NarFimPrimeiroTempo");
				}
				else{
					narracao.inst.TocaImportante("ComFimPrimeiroTempo");
				}
				yield return new WaitForSeconds(waitTime/3*2);
				fade.FadeToBlackAndBack();
				yield return new WaitForSeconds(waitTime/3);
				seconds = -1;
				IntervaloDeJogo.SetActive(true);
				yield return new WaitForSeconds(waitTime/5);
				Pause();
			}

			IEnumerator GameOverChama(float waitTime) {
				TaNoGol = true;
				SoundManager.PlaySFX(SoundManager.LoadFromGroup("Apito"));
				yield return new WaitForSeconds(waitTime/3*2);
				fade.FadeToBlackAndBack();
				yield return new WaitForSeconds(waitTime/3);
				seconds = -1;
				GameOver.SetActive(true);
				yield return new WaitForSeconds(waitTime/5);
				Pause();
			}

			
			/// <summary>
			/// With waitTime 3, the fade starts at 2 s and the ball returns to midfield at 3 s
			/// while the screen is dark. The players reset 0.1 s later.
			/// </summary>
			IEnumerator RestartBola(float waitTime) {
				yield return new WaitForSeconds(waitTime/3*2);
				fade.FadeToBlackAndBack();
				yield return new WaitForSeconds(waitTime/3);
				TaNoGol = false;
				GolBrasil = false;
				Bola.transform.position = MeioDeCampo.transform.position;
				yield return new WaitForSeconds(.1f);
				foreach(RestartPosition res in jogadores){
					res.RestartP();
				}
			}

			void SmoothLookAt(){
					Quaternion _rotation = Quaternion.LookRotation( target.position - transform.position );
					transform.rotation = Quaternion.Slerp( transform.rotation, _rotation, rotateDamping * Time.deltaTime );
			}

			void SmoothFollow(){
					followTarget.position = target.position;
					// Translate uses followTarget's own rotation, which lockRotation sets only
					// after this step. The offset therefore follows the target's rotation from the
					// previous frame.
					followTarget.Translate( targetOffset, Space.Self );

					if( lockRotation ){
							followTarget.rotation = target.rotation;
					}

					// At 60 fps with followSpeed 6, t is 0.1, so the camera closes 10% of the
					// remaining gap each frame.
					transform.position = Vector3.Lerp( transform.position, followTarget.position, followSpeed * Time.deltaTime );
			}
			
	}
