/*
 * Spawns prefab copies under startPos and tweens each with LeanTween to targetPos's world
 * position, hiding it on arrival when asked. MoveObject runs Move once now and passes it to KJTime
 * for the count - 1 remaining copies.
 */
using UnityEngine;
using DG.Tweening;

public class NObjectMove : MonoBehaviour
{
    public GameObject objectPrefab;
    public GameObject startPos;
    public GameObject targetPos;
    /// <summary>
    /// Read when each tween completes, so a later MoveObject call also affects copies still moving.
    /// </summary>
    bool disableWhenDone;

    // Use this for initialization
    void Start()
    {

    }

    public void MoveObject(int count = 1, bool disableWhenDone = false)
    {
        this.disableWhenDone = disableWhenDone;

        if (count > 1)
        {
            Move();
            KJTime.Add(Move, 0.25f, count - 1);
        }
        else
        {
            Move();
        }
    }
    
    void Move()
    {
        GameObject moveObject = Instantiate(objectPrefab);
        moveObject.transform.SetParent(startPos.transform);
        moveObject.transform.localPosition = Vector3.zero;
        moveObject.transform.localScale = Vector3.one;
        moveObject.GetComponent<Canvas>().overrideSorting = true;
        moveObject.GetComponent<Canvas>().sortingOrder = 10;

        LeanTween.move(moveObject, targetPos.transform.position, 0.7f).setOnComplete(() =>
        {
            moveObject.SetActive(!disableWhenDone);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
