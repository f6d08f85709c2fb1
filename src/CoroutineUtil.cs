/*
 * Holds an enemy spawn entry, a serializable fire-button price and a coroutine helper that waits
 * in unscaled real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CallEnemy
{
    public int sortEnemy;
    public int numberEnemy;
    public float timeCallOneEnemy = EnemyMoveController.timeCallOneEnmeyDefault;
}

[System.Serializable]
public class ButtonFireSprite
{
    public GameObject buttonBuyFire;
    public GameObject moneyBuyFireText;
    public int moneyBuy;
}

public static class CoroutineUtil
{
    public static IEnumerator WaitForRealSeconds(float time)
    {
        // Real time keeps the wait going even when Time.timeScale is 0.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
}
