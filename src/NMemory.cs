/*
 * Asks Unity to unload unused assets on every frame.
 */
using UnityEngine;

public class NMemory : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        Resources.UnloadUnusedAssets();
    }
}
