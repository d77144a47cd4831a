using UnityEngine;

/// <summary>
/// Holds an index set from outside; it has no behaviour of its own.
/// </summary>
public class NLetterHolder : MonoBehaviour {
    public int index;
    // Use this for initialization
    void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}
}
