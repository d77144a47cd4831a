using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Component with no behaviour; Start and Update are empty.
/// </summary>
public class NOnOff : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
