/*
 * Holds the player's coins, stars, bonus progress and per-mode levels in one object that is kept
 * across scenes. It loads them from PlayerPrefs in Awake and writes them back in Save or
 * SaveLocal. LoadDataDB fetches the stored record through NDatabase. LoadDataWord then overwrites
 * local prefs and the save file, and refreshes the menu and header through their singletons, which
 * must exist when the answer arrives.
 */
using UnityEngine;
using System;
using System.IO;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class NProfileManager : MonoBehaviour
{
	public int coin;
	public int totalStar;
	public static NProfileManager Instance;
	public static Sprite avatar;
	private const string KEY_COIN = "n_coin";
	private const string KEY_TOTAL_LEVEL = "n_totalLevel";
	private const string KEY_BONUS = "n_bonus";
	public static string avatarUrl = string.Empty;
	public static string name = string.Empty, email = string.Empty, id = string.Empty;
	public int levelHidden;
    public int levelConnect;
    public int levelSearch;
    public int levelCrossWord;
	public int bonusStarProgress;
	public int hintHiddenPrice = 95;
	public int maxLevelHidden = 500;
	public int maxLevelConnect = 500;
	public bool isTestCookie;
	public bool isConnected;
	void Awake()
	{
		// Only the first instance survives scene loads; a later one destroys its object and
		// returns before reading any prefs.
		if (Instance == null)
		{
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
			return;
		}


		LoadLevel();
		Instance = this;
		coin = PlayerPrefs.GetInt(KEY_COIN, 0);
		totalStar = PlayerPrefs.GetInt(KEY_TOTAL_LEVEL, 0);
		bonusStarProgress = PlayerPrefs.GetInt(KEY_BONUS, 0);
		id = PlayerPrefs.GetString("facebooID", string.Empty);
		checkInternetConnection();
	}
	void LoadLevel()
	{
		levelHidden = PlayerPrefs.GetInt("levelHidden", 0);
		print(levelHidden);
	    levelConnect = PlayerPrefs.GetInt("levelConnect",0);
        levelSearch = PlayerPrefs.GetInt("levelSearch", 0);
        levelCrossWord = PlayerPrefs.GetInt("levelCrossWord", 0);


	}

	public void Save()
	{
        
		// The database post needs both an NDatabase instance and a non-empty static name, but the
		// local prefs are written either way.
		if (NDatabase.Instance != null && name != string.Empty )
		{
			NDatabase.Instance.PostData(null);
		}
		//update to database

		PlayerPrefs.SetInt(KEY_COIN, coin);
		PlayerPrefs.SetInt(KEY_TOTAL_LEVEL, totalStar);
		PlayerPrefs.SetInt(KEY_BONUS, bonusStarProgress);
	}

	public void SaveLocal()
	{
		PlayerPrefs.SetInt(KEY_COIN, coin);
		PlayerPrefs.SetInt(KEY_TOTAL_LEVEL, totalStar);
		PlayerPrefs.SetInt(KEY_BONUS, bonusStarProgress);
	}

	public void EndHiddenMode()
	{
		PlayerPrefsX.SetBool("endhidden",true);
		Transitioner.Instance.TransitionToScene("WordMain");
	}

	public void EndConnectMode()
	{
		PlayerPrefsX.SetBool("endconnect",true);
		Transitioner.Instance.TransitionToScene("WordMain");
	}


	 

	public bool checkInternetConnection()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			isConnected = false;
		}
		else
		{
			isConnected = true;
		}
		return isConnected;
	}

	public string GetDataWordConnect()
	{
		// Joins three prefs with semicolons, e.g. 3;1;0, which is the layout LoadDataWord reads
		// back from the fourth field of a record.
		string _data = PlayerPrefs.GetInt("LastUnlockedLevel",0).ToString()+";"+PlayerPrefs.GetInt("LastUnlockedWorld",0).ToString()+";"+PlayerPrefs.GetInt("LastUnlockedPack",0).ToString();
		return _data;
	}


	public void LoadDataDB()
	{
		
		NDatabase.Instance.GetDataLoadData((s)=>{
			
			print(s);
			// The literal text null marks that there is no stored record. In that case a
			// placeholder save file is created if it is missing, and local data is posted with
			// ViewGlobal as PostData's argument.
			if(s == "null"){
				if (File.Exists(GameManager.SaveDataPath) == false)
				{
					File.WriteAllText(GameManager.SaveDataPath, "null");
				}
				NDatabase.Instance.PostData(NLeaderBoard.Instance.ViewGlobal);
			}else{
				NLeaderBoard.Instance.ViewGlobal();
				LoadDataWord(s);
				print(s);
			}

			});

	}
	public void LoadDataWord(string DataWord)
	{
        

        // Expects at least six ###-separated fields: coin, totalStar, save-file text,
        // level;world;pack, levelHidden and levelConnect. Fewer fields, or a field that is not a
        // number, throws and leaves the load partly done.
        string[] arrStr = DataWord.Split(new string[] {"###"},StringSplitOptions.None);
		string _data = arrStr[3];
		char[] a = {';'};
		string[] data = _data.Split(a);
		// When this id's FirstLogin flag is already set, every pref is wiped and only that flag is
		// restored, so the values written below replace all local data.
		if (PlayerPrefsX.GetBool("FirstLogin"+id,false) == true) {
			PlayerPrefs.DeleteAll ();
			PlayerPrefsX.SetBool("FirstLogin"+id,true);
		}
		print("LastUnlockedLevel"+int.Parse(data[0]));
		print("LastUnlockedWorld"+int.Parse(data[1]));
		print("LastUnlockedPack"+int.Parse(data[2]));

		PlayerPrefs.SetInt("LastUnlockedLevel",int.Parse(data[0]));
		PlayerPrefs.SetInt("LastUnlockedWorld",int.Parse(data[1]));
		PlayerPrefs.SetInt("LastUnlockedPack",int.Parse(data[2]));
		PlayerPrefs.Save();

		// Only coin, totalStar and the two level counts are replaced in memory, and coin and
		// totalStar are not written to prefs here.
		coin = int.Parse(arrStr[0]);
		totalStar = int.Parse(arrStr[1]);
        levelHidden = int.Parse(arrStr[4]);
		PlayerPrefs.SetInt("levelHidden",levelHidden);
		levelConnect = int.Parse(arrStr[5]);
		PlayerPrefs.SetInt("levelConnect",levelConnect);

        File.WriteAllText(GameManager.SaveDataPath, arrStr[2]);
		NMainMenuUI.Instance.SetUI();
		NHeaderMain.Instance.UpdateUIAndSave();



	}

	void Start() 
	{
		
	}
	void Update () 
	{		
	}

}
