/*
 * Plays a sound and shows added coins each time an AI car leaves this trigger while the root car's
 * CurrentSpeed is at least 80.
 */
using UnityEngine;

public class TriggerScore : MonoBehaviour {
    public AudioSource audioSource;
    CarView carView;
    void Awake()
    {
        carView = transform.root.GetComponent<CarView>();
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "AI" && carView.CurrentSpeed >= 80f)
        {
            audioSource.Play();
            GameViewPresenter presenter = StartGame.instance.viewDic[GameViewPresenter.Vname] as GameViewPresenter;
            presenter.gameView.ShowAddCoins();
        }
    }
}
