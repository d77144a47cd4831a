using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// Component with no behaviour; Start and Update are empty.
/// </summary>
public class NComboWord : MonoBehaviour
{
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
