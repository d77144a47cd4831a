/*
 * Holds one set's settings and its audio clips, each tagged with a track type, and picks a random
 * clip for a given track. RandomClipForTrack collects the clips whose track matches and hands them
 * to NDice. With no match it returns null, so callers must handle that case.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class KCSet : MonoBehaviour
{
    public string name;
    public AlteVex.SetType type;
    public AlteVex.SetType[] setsToGoTo;
    public bool canGoToAllSets;
    public float lengthInSeconds;

    public KCMiniClip[] clips;
    [HideInInspector]
    public KCMiniClip currentClip;
    
    // Public interface -----------------------------------------
	public KCMiniClip RandomClipForTrack(AlteVex.TrackType trackType)
	{
		List<KCMiniClip> data = new List<KCMiniClip>();
		foreach(KCMiniClip thisClip in clips)
		{
			if(thisClip.track == trackType)
			{
				data.Add(thisClip);
			}
		}
		
		if(data.Count > 0)
		{
            return NDice.TrueRandomMemberOf<KCMiniClip>(data, false);
		}
		else
		{
			return null;
		}
	}
	
    // Classes -----------------------------------------
    [Serializable]
    public class KCMiniClip
    {
        public AlteVex.TrackType track;
        public AudioClip audioClip;
    }
}
