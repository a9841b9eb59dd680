/*
 * Each test gets a new JogoTests instance, so the constructor deletes the saved preferences file
 * for a first launch, captures console output for the sound lines, and builds a fresh Cena. Tests
 * drive it with the example's command strings, each required to return an empty string, then read
 * fields the scene exposes or the host's static state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One short test a job, each on a fresh scene of the example, at a first launch, driven by the example's commands.
public class JogoTests
{
	readonly StringWriter saida = new StringWriter();
	Cena cena;

	public JogoTests()
	{
		File.Delete("PlayerPrefs.txt");
		Console.SetOut(saida);
		cena = new Cena();
	}

	/// <summary>
	/// An error line from any command fails the test at once.
	/// </summary>
	void Run(params string[] comandos) { foreach (var c in comandos) Assert.Equal("", cena.Comando(c)); }
	/// <summary>
	/// Puts the player on the ball at the centre (radii 0.5 and 0.3 overlap), then sends the ball
	/// at 5 units/s toward z = 9, straight at Alemao1, whose front trigger sits at z = 8.8.
	/// </summary>
	void KickToFirstGerman() { Run("wait 2", "move 0 0", "wait 0.1", "kick 0 9"); }

	[Fact]
	public void KickOffWaitsForBrazilsTouch()
	{
		// Without the player on the ball, three seconds leave the clock and the first German where
		// they began.
		Run("wait 3");
		Assert.Equal("0:00", cena.cf.timerlabel.text);
		Assert.Equal("(0.0, 0.0, 10.0)", cena.alemaes[0].transform.position.ToString());
		// Once the player stands on the ball, six seconds later the clock shows 2:00, the Barreira
		// is closed and the first German has moved off z = 10.
		Run("move 0 0", "wait 6");
		Assert.Equal("2:00", cena.cf.timerlabel.text);
		Assert.False(cena.Barreira.activeInHierarchy);
		Assert.True(cena.alemaes[0].transform.position.z < 9);
	}

	[Fact]
	public void GermanTakesTheBallShootsWithLiftOrPassesBack()
	{
		KickToFirstGerman();
		Run("wait 1.6");
		Vector3 v = cena.Bola.rigidbody.velocity;
		Assert.Same(cena.alemaes[0], cena.cf.BolaPG.boleiro);
		Assert.True(v.y > 10 && v.z < 0 && v.x == 0);
		// Facing away from Brazil's goal, the German puts the ball behind him and becomes the one holder.
		AlemaoAI outro = cena.alemaes[2];
		outro.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1));
		cena.Bola.transform.position = outro.attackBounds.transform.position;
		Run("wait 0.1");
		Assert.True(outro.boleiro && !cena.alemaes[0].boleiro);
		Assert.Equal(outro.AtrasJogador.transform.position.ToString(), cena.Bola.transform.position.ToString());
		Assert.Equal(0, cena.Bola.rigidbody.velocity.magnitude);
	}

	[Fact]
	public void GoalsScoreAndPutEveryoneBack()
	{
		KickToFirstGerman();
		Run("wait 7.2");
		Assert.Equal("ALE 1 X 0 BRA", cena.cf.golslabel.text);
		Assert.True(cena.alemaes[1].GetComponent<Animator>().GetBool("Cheering"));
		Assert.True(cena.Barreira.activeInHierarchy && !cena.cf.BolaPG.BrasilTocou);
		// A second goal call while the Barreira is up leaves the score unchanged.
		cena.cf.GolDoBrasil();
		Assert.Equal("ALE 1 X 0 BRA", cena.cf.golslabel.text);
		Run("wait 3");
		Assert.Equal("(0.0, 0.0, 0.0)", cena.Bola.transform.position.ToString());
		Assert.Equal("(0.0, 0.0, -2.0)", cena.Jogador.transform.position.ToString());
		Assert.Equal("(0.0, 0.0, 10.0)", cena.alemaes[0].transform.position.ToString());
		// From z = 26 at speed 5 the ball is within the goal's 2.3 reach of z = 30 (past z = 27.7)
		// after about 0.34 s, well inside the one-second wait.
		cena.Bola.transform.position = new Vector3(0, 0, 26);
		Run("kick 0 30", "wait 1");
		Assert.Equal("ALE 1 X 1 BRA", cena.cf.golslabel.text);
		Assert.Equal("Alemanha fez 1 e o Brasil fez 1!!!", cena.cf.golslabelgameover.text);
	}

	[Fact]
	public void ClockGoesToHalfTimeFullTimeAndPlaysOn()
	{
		// The ball goes off along +x away from the player, then 141 s (7050 frames) run the first
		// half out, leaving time scale at 0.
		Run("move 0 0", "wait 0.1", "kick 40 0", "wait 141");
		Assert.True(cena.IntervaloDeJogo.activeInHierarchy);
		Assert.Equal(0, Time.timeScale);
		Run("click Camera VoltaDoIntervalo", "wait 0.4", "kick 40 0", "wait 2");
		Assert.Equal("0:00", cena.cf.timerlabel.text);
		Assert.Equal("2", cena.cf.tempolabel.text);
		Assert.False(cena.IntervaloDeJogo.activeInHierarchy);
		Run("wait 139");
		Assert.True(cena.GameOver.activeInHierarchy);
		Assert.Equal(0, Time.timeScale);
		Run("click Camera JogaInfinito", "wait 1.5");
		Assert.Equal("60:00", cena.cf.timerlabel.text);
		Assert.Equal(1, Time.timeScale);
		Assert.False(cena.GameOver.activeInHierarchy);
	}

	[Fact]
	public void PauseMenuButtonToggles()
	{
		Run("click Camera TogglePauseMenu");
		// Time scale and volume both drop to 0 and then come back to 1, checked as sums.
		Assert.Equal(0, Time.timeScale + AudioListener.volume);
		Run("click Camera TogglePauseMenu");
		Assert.Equal(2, Time.timeScale + AudioListener.volume);
	}

	[Fact]
	public void CameraFollowsPlayerNearTheBallElseTheBall()
	{
		Run("wait 0.1");
		Assert.Same(cena.Jogador.transform, cena.cf.target);
		cena.cf.GolDoBrasil();
		Run("wait 0.1");
		Assert.Same(cena.Bola.transform, cena.cf.target);
		Run("wait 3.2");
		Assert.Same(cena.Jogador.transform, cena.cf.target);
		Run("kick 40 0", "wait 4");
		Assert.Same(cena.Bola.transform, cena.cf.target);
	}

	[Fact]
	public void ScreenFadesInAtStartAndToBlackAndBackOnGoals()
	{
		GUITexture tela = cena.Fade.GetComponent<GUITexture>();
		Assert.True(tela.color.a > 0.9f);
		Run("wait 3");
		Assert.False(tela.enabled || tela.color.a > 0);
		cena.cf.GolDoBrasil();
		Run("wait 3");
		Assert.True(tela.enabled && tela.color.a > 0.9f);
		Run("wait 3");
		Assert.False(tela.enabled || tela.color.a > 0);
		// Only the message is sent, with no frame run, so the alpha is above 0 at once.
		Run("click Fade EndScene");
		Assert.True(tela.enabled && tela.color.a > 0);
	}

	[Fact]
	public void PlayLoadsTheAnthemAndMenuStopsCommentary()
	{
		Run("click Fade StartJogo");
		Assert.Equal("HinoAlemanha", SMGameEnvironment.Instance.SceneManager.scene);
		Run("click Fade VoltaMenu");
		Assert.Equal("MainMenu", SMGameEnvironment.Instance.SceneManager.scene);
		Assert.False(narracao.inst.jogando);
	}

	[Fact]
	public void CommentaryPlaysImportantLinesAtOnceAndQueuedOnesAfter()
	{
		// 2.9 s is 145 frames, enough for the opening narration line; 0.2 s more adds the queued
		// commentary line after it.
		Run("wait 2.9");
		Assert.EndsWith("Sound: NarInicioDeJogo\n", saida.ToString());
		Run("wait 0.2");
		Assert.EndsWith("Sound: NarInicioDeJogo\nSound: ComInicioJogo\n", saida.ToString());
		Run("click Fade VoltaMenu");
		narracao.inst.QueuePraTocar("ComPosGol");
		Run("wait 4");
		Assert.DoesNotContain("ComPosGol", saida.ToString());
	}

	[Fact]
	public void FirstLaunchWritesDefaultsOnce()
	{
		Assert.Equal(2, PlayerPrefs.GetFloat("Music") + PlayerPrefs.GetFloat("SFX") + PlayerPrefs.GetInt("Quality"));
		Run("set MusicSlider 0.3");
		// A second Cena without deleting the file is a second launch, so the saved 0.3 shows
		// instead of a default.
		cena = new Cena();
		Assert.Equal(0.3f, Host.objects.Find(o => o.name == "MusicSlider").GetComponent<UISlider>().value);
	}

	[Fact]
	public void VolumeSlidersSaveAndSetVolumes()
	{
		Run("set MusicSlider 0.4", "set SFXSlider 0.2");
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("Music"));
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("SFX"));
		// Compared to 4 decimal places, since the float sum need not equal 0.6 exactly.
		Assert.Equal(0.6f, SoundManager.volumeMusic + SoundManager.volumeSFX, 4);
	}

	[Fact]
	public void JoystickPopupSavesTheChoice()
	{
		Run("set Joystick Joystick Movel");
		Assert.Equal(1, PlayerPrefs.GetInt("Quality"));
		cena = new Cena();
		Assert.Equal("Joystick Movel", Host.objects.Find(o => o.name == "Joystick").GetComponent<UIPopupList>().value);
	}

	[Fact]
	public void SendsGermanyGoalsToTheLeaderboard()
	{
		cena.cf.GolDaAlemanha();
		Run("set Nome Fulano", "click Nome SendScore");
		Assert.Equal("Fulano 1", dreamloLeaderBoard.GetSceneDreamloLeaderboard().entries[0]);
		Assert.True(cena.Enviado.activeInHierarchy && !cena.Enviar.activeInHierarchy);
	}
}
