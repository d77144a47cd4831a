/*
 * Holds scene references to a star panel, a star and an effect.
 */
using UnityEngine;

public class NStarHome : MonoBehaviour
{

	public GameObject starPanel;

    public GameObject star;


    public GameObject effect;

}
