/*
 * After 0.2 s, reparents each listed button under this object and sets its z to -20, keeping x and
 * y.
 */
using UnityEngine;

public class FixPosButton : MonoBehaviour
{
    [SerializeField]
    Transform[] button;

    void Start()
    {
        Invoke("SetPos", 0.2f);
    }

    void SetPos()
    {
        foreach (Transform b in button)
        {
            b.SetParent(this.transform);
            b.position = new Vector3(b.position.x, b.position.y, -20);
        }
    }
}
