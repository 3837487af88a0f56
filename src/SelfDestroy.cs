/*
 * Destroys its game object destroyTimer seconds after Start, through a coroutine that waits once
 * and then removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    public float destroyTimer = 3;

    void Start()
    {
        StartCoroutine(destroyCoroutine());
    }

    IEnumerator destroyCoroutine()
    {
        yield return new WaitForSeconds(destroyTimer);

        Destroy(gameObject);
    }
}
