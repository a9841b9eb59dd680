/*
 * Submits a leaderboard score: Start caches the label, the main camera's CameraFollow and the
 * scene's dreamloLeaderBoard, and SendScore then adds the label text with GolsDaAlemanha as the
 * score.
 */
using UnityEngine;

public class nguidreamloSEND : MonoBehaviour
{
    private dreamloLeaderBoard dl;
    private UILabel yourname;
    private CameraFollow cf;
    public GameObject Enviar;
    public GameObject Enviado;

    private void Start()
    {
        this.cf = Camera.main.GetComponent<CameraFollow>();
        this.yourname = GetComponent<UILabel>();
        this.dl = dreamloLeaderBoard.GetSceneDreamloLeaderboard();
    }

    public void SendScore()
    {
        this.dl.AddScore(this.yourname.text, this.cf.GolsDaAlemanha);
        this.Enviado.SetActive(true);
        this.Enviar.SetActive(false);
    }
}
