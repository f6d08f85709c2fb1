using UnityEngine;

public class EnemyMoveController : MonoBehaviour
{
    /// <summary>Seconds between two enemies of a wave.</summary>
    public static float timeCallOneEnmeyDefault = 1f;
}
