/*
 * Flying combo star. Start sets addStar to comboCount minus 1, the "+ N" on its label after
 * DeployCombo's increment, and saves the new total. GetStar later adds the same amount without
 * saving again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NStarRunEffect : MonoBehaviour {
    public Text t_star;
    public ParticleSystem starEffect;
    public Image starImage;

    public DOTweenPath tween;

    int addStar;
    void Start()
    {
        addStar = NHeaderMain.Instance.comboCount - 1;
        // The level star total is written to prefs at once.
        PlayerPrefs.SetInt(NHeaderMain.Instance.keySave, NHeaderMain.Instance.gameStar + addStar);
    }

    public void GetStar()
    {
        NHeaderMain.Instance.GetStar(addStar,true);
    }
	void Update () {
	}
}
