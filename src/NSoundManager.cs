/*
 * Maps the six praise levels to clip names passed to AlteVex.PlaySoundGameClips. PlaySound is
 * static, so callers such as NHeaderMain.DeployCombo need no instance; combo counts 1 to 5 there
 * map to Good through Unbelievable, and higher counts map to Outstanding.
 */
using UnityEngine;

public class NSoundManager : MonoBehaviour {
    public enum SoundName
    {
        Good,
        Great,
        Excellent,
        Amazing,
        Unbelievable,
        Outstanding,
    }
    void Start () {
		
	}
	void Update () {
		
	}
    public static void PlaySound(SoundName soundName)
    {
        switch (soundName)
        {
            case SoundName.Good:
                AlteVex.PlaySoundGameClips("01_Good");
                break;
            case SoundName.Great:
                AlteVex.PlaySoundGameClips("02_Great");
                break;
            case SoundName.Excellent:
                AlteVex.PlaySoundGameClips("03_Excellent");
                break;
            case SoundName.Amazing:
                AlteVex.PlaySoundGameClips("04_Amazing");
                break;
            case SoundName.Unbelievable:
                AlteVex.PlaySoundGameClips("05_Unbelievable");
                break;
            case SoundName.Outstanding:
                AlteVex.PlaySoundGameClips("06_Outstanding");
                break;
            // Only a value cast from outside the six members reaches this case, and it plays
            // nothing.
            default:
                break;
        }
    }
}
