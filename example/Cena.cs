/*
 * Builds in code the whole scene the game's scripts expect, sets every cross-reference they read,
 * then runs one frame so each script has had Awake and Start. Comando reads one text command and
 * acts on that world through the host's clock, transforms, rigidbodies and messages, returning an
 * empty string or an error line; show returns Mostra's snapshot. Each new Cena resets the host
 * first, so it is a fresh launch that rereads saved preferences.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Unity's part for the example and the tests: the game's scene, wired as the Inspector would (the objects of
// the game's and the menus' scenes share this one world), and the commands a player types.
public class Cena
{
	public CameraFollow cf;
	public GameObject Bola, Jogador, Fade, Barreira, IntervaloDeJogo, GameOver, Enviar, Enviado;
	public AlemaoAI[] alemaes;

	public Cena()
	{
		// Must run before any object is made, since it empties the host's object list.
		Host.Reset();
		// A fixed seed makes every run draw the same random numbers.
		UnityEngine.Random.seed = 1;
		Novo("Narracao", 0, 0).AddComponent<narracao>();
		var camera = Novo("Camera", 0, -9);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		cf = camera.AddComponent<CameraFollow>();
		Fade = Novo("Fade", 0, 0);
		Fade.AddComponent<GUITexture>();
		cf.fade = Fade.AddComponent<SceneFadeInOut>();
		cf.fade.ComecaPreto = true;
		cf.MeioDeCampo = Novo("MeioDeCampo", 0, 0);
		Bola = cf.Bola = Novo("Bola", 0, 0);
		Bola.tag = "Pickup";
		Bola.AddComponent<Rigidbody>();
		Esfera(Bola, 0.3f, false);
		cf.BolaPG = Bola.AddComponent<PulaProGol>();
		cf.target = Bola.transform;
		var golDoBrasil = cf.BolaPG.GolDoBrasil = Gol("GolDoBrasil", -30, false);
		Gol("GolDaAlemanha", 30, true);
		Jogador = cf.Player = Novo("Jogador", 0, -2);
		Jogador.tag = "Player";
		Esfera(Jogador, 0.5f, false);
		Jogador.AddComponent<PlayerMove>();
		GameObject[] ataque = { Novo("Ataque1", -8, -12), Novo("Ataque2", 8, -12), Novo("Ataque3", -12, -4) };
		GameObject[] zaga = { Novo("Zaga1", -6, 18), Novo("Zaga2", 6, 18) };
		alemaes = new[] { Novo("Alemao1", 0, 10), Novo("Alemao2", -10, 12), Novo("Alemao3", 10, 12) }.Select(a =>
		{
			a.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
			a.AddComponent<Rigidbody>();
			Esfera(a, 0.5f, false);
			a.AddComponent<CharacterMotor>();
			var ai = a.AddComponent<AlemaoAI>();
			ai.animatorController = a.AddComponent<Animator>();
			// Novo sets the parent before the offset, and the parent already faces -z, so local
			// offsets flip: Alemao1 at (0, 0, 10) gets its Frente trigger at (0, 0, 8.8) and its
			// Atras point at (0, 0, 11.5).
			ai.attackBounds = Novo(a.name + "Frente", 0, 1.2f, a);
			Esfera(ai.attackBounds, 1, true);
			ai.attackBounds.AddComponent<TriggerParent>();
			ai.AtrasJogador = Novo(a.name + "Atras", 0, -1.5f, a);
			ai.AtacantePositions = ataque;
			ai.ZagaPositions = zaga;
			ai.GolDoBrasil = golDoBrasil;
			ai.Bola = Bola;
			ai.BolaPG = cf.BolaPG;
			ai.kickspeed = 12;
			return ai;
		}).ToArray();
		// The ball comes back at rest too: here no goal net stops it.
		cf.jogadores = new[] { Bola, Jogador }.Concat(alemaes.Select(a => a.gameObject)).Select(o => o.AddComponent<RestartPosition>()).ToArray();
		cf.golslabel = Rotulo("golslabel", "ALE 0 X 0 BRA");
		cf.timerlabel = Rotulo("timerlabel", "0:00");
		cf.tempolabel = Rotulo("tempolabel", "1");
		Barreira = cf.BarreiraEsperaChuteBrasil = Novo("BarreiraEsperaChuteBrasil", 0, 0);
		IntervaloDeJogo = cf.IntervaloDeJogo = Novo("IntervaloDeJogo", 0, 0);
		IntervaloDeJogo.SetActive(false);
		GameOver = cf.GameOver = Novo("GameOver", 0, 0);
		GameOver.SetActive(false);
		// Child of GameOver, so Mostra leaves it out until GameOver is opened.
		cf.golslabelgameover = Rotulo("golslabelgameover", "", GameOver);

		Novo("FirstInit", 0, 0).AddComponent<FirstInit>();
		foreach (bool musica in new[] { true, false })
		{
			var slider = Novo(musica ? "MusicSlider" : "SFXSlider", 0, 0);
			var volume = slider.AddComponent<VolumeMusicSlider>();
			volume.isMusic = musica;
			slider.AddComponent<UISlider>().onChange = volume.UpdatePPrefs;
		}
		var joystick = Novo("Joystick", 0, 0);
		joystick.AddComponent<UIPopupList>().onChange = joystick.AddComponent<SelectQuality>().UpdateQuality;
		var enviar = Rotulo("Nome", "").gameObject.AddComponent<nguidreamloSEND>();
		Enviar = enviar.Enviar = Novo("Enviar", 0, 0);
		Enviado = enviar.Enviado = Novo("Enviado", 0, 0);
		Enviado.SetActive(false);
		Novo("Leaderboard", 0, 0).AddComponent<dreamloLeaderBoard>();
		// Runs Awake and Start on every active script, so RestartPosition has recorded the
		// starting spots, and Time.time is already 0.02 when the constructor returns.
		Host.Frame();
	}

	/// <summary>
	/// Everything stands on y = 0; with a parent, x and z are offsets in the parent's turned frame.
	/// </summary>
	static GameObject Novo(string nome, float x, float z, GameObject pai = null)
	{
		var o = new GameObject(nome);
		if (pai) o.transform.parent = pai.transform;
		o.transform.localPosition = new Vector3(x, 0, z);
		return o;
	}

	static void Esfera(GameObject o, float raio, bool trigger)
	{
		var c = o.AddComponent<SphereCollider>();
		c.radius = raio;
		c.isTrigger = trigger;
	}

	/// <summary>
	/// A trigger sphere of radius 2, so the ball counts as inside once its centre is within 2.3 (2
	/// plus the ball's 0.3) of the goal's centre.
	/// </summary>
	static GameObject Gol(string nome, float z, bool brasil)
	{
		var o = Novo(nome, 0, z);
		Esfera(o, 2, true);
		o.AddComponent<Gol>().Brasil = brasil;
		return o;
	}

	static UILabel Rotulo(string nome, string texto, GameObject pai = null)
	{
		var l = Novo(nome, 0, 0, pai).AddComponent<UILabel>();
		l.text = texto;
		return l;
	}

	static GameObject Acha(string nome) { return Host.objects.First(o => o.name == nome); }
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// One command of the example (see README.md); what it shows comes back as text.
	public string Comando(string linha)
	{
		// Drops a trailing # comment; at most three fields are kept, so the last may hold spaces,
		// as in set Joystick Joystick Movel.
		linha = linha.Split('#')[0].Trim();
		var p = linha.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		// A missing field, a bad number or an unknown object name throws into the catch; an
		// unknown command falls out of the switch; both give the error line.
		try
		{
			switch (p.Length == 0 ? "" : p[0])
			{
				case "": return "";
				// Whole frames of 0.02 s: wait 0.1 runs 5 frames.
				case "wait": Host.Run(F(p[1])); return "";
				case "move": Jogador.transform.position = new Vector3(F(p[1]), 0, F(p[2])); return "";
				case "kick":
					// Flat direction from the ball to the point, at speed 5: with the ball at the
					// origin, kick 0 9 gives velocity (0, 0, 5); a point at the ball gives zero.
					Vector3 d = new Vector3(F(p[1]), 0, F(p[2])) - Bola.transform.position;
					d.y = 0;
					Bola.rigidbody.velocity = d.normalized * 5;
					return "";
				case "click": Acha(p[1]).SendMessage(p[2]); return "";
				case "set":
					var o = Acha(p[1]);
					// A slider takes a number, a popup the rest of the line as text; anything else
					// needs a label, or the null reference gives the error line.
					if (o.GetComponent<UISlider>()) o.GetComponent<UISlider>().value = F(p[2]);
					else if (o.GetComponent<UIPopupList>()) o.GetComponent<UIPopupList>().value = p[2];
					else o.GetComponent<UILabel>().text = p[2];
					return "";
				case "show": return Mostra();
			}
		}
		catch (Exception) { }
		return "error: can't do '" + linha + "'\n";
	}

	/// <summary>
	/// Active labels in creation order, the open panels, fade alpha, time scale and volumes, then
	/// positions (one decimal) of active objects with a rigidbody or PlayerMove.
	/// </summary>
	string Mostra()
	{
		var ativos = Host.objects.Where(o => o.activeInHierarchy);
		return string.Concat(ativos.Where(o => o.GetComponent<UILabel>()).Select(o => o.name + ": " + o.GetComponent<UILabel>().text + "\n"))
			+ "open: " + string.Join(", ", new[] { Barreira, IntervaloDeJogo, GameOver, Enviar, Enviado }.Where(o => o.activeInHierarchy).Select(o => o.name)) + "\n"
			+ string.Format(CultureInfo.InvariantCulture, "fade {0:F2}, time scale {1}, volume {2} (music {3}, effects {4})\n",
				Fade.GetComponent<GUITexture>().color.a, Time.timeScale, AudioListener.volume, SoundManager.volumeMusic, SoundManager.volumeSFX)
			+ string.Concat(ativos.Where(o => o.rigidbody || o.GetComponent<PlayerMove>()).Select(o => o.name + " " + o.transform.position + "\n"));
	}
}
