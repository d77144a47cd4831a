/*
 * Combo badge spawned by NHeaderMain.DeployCombo. On Start it picks a sprite for the current combo
 * count, pops the object in with a bubble tween, then plays its DOTween animation and particle
 * burst.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NComboStar : MonoBehaviour {

    public List<Sprite> spriteList;

    public ParticleSystem starBomb;
    public Image image;
	public DG.Tweening.DOTweenAnimation tween;

	void Start () {
        DeployCombo(NHeaderMain.Instance.comboCount);
	}
	
	void Update () {
	
	}

    public void DeployCombo(int comboCount)
    {
        SetSprite(comboCount);
        NLeanTween.TweenShowBubble(this.gameObject, 1.4f, 0.25f);
        tween.DOPlay();
        starBomb.Play();

      
    }

    /// <summary>
    /// Count 2 maps to the first sprite. With five sprites, a count of 4 gives index 2, and any
    /// count above 5 uses the last sprite.
    /// </summary>
    public void SetSprite(int comboCount)
    {
        if (comboCount > spriteList.Count)
        {
            image.sprite = spriteList[spriteList.Count - 1];
            return;
        }
        else
        {

            image.sprite = spriteList[comboCount - 2];
            return;
        }
    }
}
