/*
 * Copies the product ids edited in the Inspector into static fields during Awake, so other classes
 * read them without a reference. IAPController copies these statics when it is constructed, so
 * this Awake must run first.
 */
using UnityEngine;

public class IAPSetting : MonoBehaviour {
	public static string _removeAds = string.Empty;
	[Header("IAP ID Setting : ()")]
	public string removeAds = "con.game.remove";
	public string unlock1  = "con.game.set1";
	public string unlock2 = "con.game.set2";
	public string unlock3 = "con.game.set3";
	public string unlock4 = "con.game.set3";
	public string unlock5 = "con.game.set3";
    public string unlockAll = "con.game.all";
	public static string _unlock1 = string.Empty;
	public static string _unlock2 = string.Empty;
	public static string _unlock3 = string.Empty;
	public static string _unlock4 = string.Empty;
	public static string _unlock5 = string.Empty;
    public static string _unlockAll = string.Empty;


	void Awake()
	{
		_removeAds = removeAds;
		_unlock1 = unlock1;
		_unlock2 = unlock2;
		_unlock3 = unlock3;
		_unlock4 = unlock4;
		_unlock5 = unlock5;
        _unlockAll = unlockAll;

	}

}
