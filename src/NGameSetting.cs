/*
 * Holds a hidden rate count set in the inspector; nothing else runs here.
 */
using UnityEngine;

public class NGameSetting : MonoBehaviour {

    [Header("Rate Count (Hidden)")]
    [SerializeField] int countRateHidden;

    void Start () {

    }

    void Update () {

    }
}
