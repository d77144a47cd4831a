/*
 * Start schedules HideLoading through KJTime with 4 and 1; HideLoading clears all KJTime entries,
 * then hides loading.
 */
using UnityEngine;

public class NNativeGoogle : MonoBehaviour
{
    public GameObject loading;
    // Use this for initialization
    void Start()
    {
        KJTime.Add(HideLoading, 4, 1);
    }

    private void HideLoading()
    {
        KJTime.RemoveAll();
        loading.SetActive(false);
    }
}
