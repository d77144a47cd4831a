/*
 * Connects the four stats bars and star images to NProfileManager data. RunProgress gives each bar
 * the player's current level for its mode, and Reset empties all bars. At Start, SetStar hides the
 * hidden and connect stars while those levels are below their maximums.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NStatsData : MonoBehaviour
{
    public NStatsProgress hidden;
    public NStatsProgress connect;
    public NStatsProgress search;
    public NStatsProgress crossword;

    public Image star_hidden;
    public Image star_connect;
    public Image star_search;
    public Image star_crossword;

    public static NStatsData Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SetStar();
    }

    public void RunProgress()
    {
        hidden.SetData(NProfileManager.Instance.levelHidden);
        connect.SetData(NProfileManager.Instance.levelConnect);
        search.SetData(NProfileManager.Instance.levelSearch);
        crossword.SetData(NProfileManager.Instance.levelCrossWord);
    }

    public void SetStar()
    {
        NProfileManager profile = NProfileManager.Instance;

        // The star is only ever hidden here, never shown, so at the maximum level its visibility
        // comes from the scene.
        if(profile.levelHidden < profile.maxLevelHidden)
            star_hidden.gameObject.SetActive(false);

        if (profile.levelConnect < profile.maxLevelConnect)
            star_connect.gameObject.SetActive(false);
    }

    public void Reset()
    {
        hidden.Reset();
        connect.Reset();
        search.Reset();
        crossword.Reset();
    }

    void Update()
    {
    }
}
