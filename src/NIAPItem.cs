/*
 * Animates coins flying from startPos to targetPos and credits the profile as each lands.
 * AnimationCollectCoin halves amount, splits it over ten coins and starts four ten-coin timers:
 * two real ones that add coins and two fake ones that only fly, the first fake timer to finish
 * calling the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class NIAPItem : MonoBehaviour
{
	public GameObject coinPrefab;
	public GameObject startPos;
	public GameObject targetPos;
	public int amount;
	public Text price;
	System.Action callback;
	public void AnimationCollectCoin(System.Action callback = null)
	{
		if (callback != null)
		{
			this.callback = callback;
		}
		// For amount 200, tmp is 100, coinSplit 10 and remainder 0, so each real timer adds 10 ×
		// 10 = 100 and the player gets 200.
		var tmp = Mathf.RoundToInt(amount * 1f/2);
		var countCoin = 10;
		var coinSplit = tmp/countCoin;
		var remainder = tmp%countCoin;

		RunCoinTimer(remainder,coinSplit,countCoin);
		RunCoinTimer(remainder,coinSplit,countCoin);
		RunCoinTimer(remainder,coinSplit,countCoin,true);
		RunCoinTimer(remainder,coinSplit,countCoin,true);
	}

	/// <summary>
	/// remainder and maxCount belong to this call and are shared by all of its coins' completion
	/// handlers.
	/// </summary>
	void RunCoinTimer(int remainder,int coinSplit,int count, bool isFakeCoin = false)
	{
		int maxCount = count;

		KJTime.Add(() =>
		{
			var coin = Instantiate(coinPrefab) as GameObject;
			coin.transform.SetParent(startPos.transform);
			coin.transform.localScale = Vector3.one;
			coin.GetComponent<Canvas>().overrideSorting = true;
			coin.GetComponent<Canvas>().sortingOrder = 9999;
			float rndScale = UnityEngine.Random.Range(0.6f, 1.2f);
			coin.transform.localScale = new Vector3(coin.transform.localScale.x * rndScale, coin.transform.localScale.y * rndScale, coin.transform.localScale.z * rndScale);
			coin.transform.localPosition = Vector3.zero;
			coin.transform.localPosition = new Vector2(coin.transform.localPosition.x + UnityEngine.Random.Range(-50, 50),
				coin.transform.localPosition.y + UnityEngine.Random.Range(0, 100));
			LeanTween.move(coin, targetPos.transform.position, 0.4f).setOnComplete(() =>
				{
					if (isFakeCoin == false)
					{
						if (remainder > 0)
						{
							NProfileManager.Instance.coin += coinSplit + 1;
							remainder--;
						}
						else
						{
							NProfileManager.Instance.coin += coinSplit;
						}
					}
					maxCount--;
					// The fake coins land last, after every real coin is counted.
					if (maxCount == 0 && isFakeCoin && callback != null)
					{
						callback();
						callback = null;
					}

					// With the count of 10 passed above, every landing plays the coin sound.
					if (count >= 6)
					{
						NAudioManager.Coin();
					}

					NHeaderMain.Instance.UpdateUIAndSave();
					Destroy(coin);
				});
		}, 0.1f, maxCount);
	}

}
