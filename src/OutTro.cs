/*
 * Sets the global Time.timeScale when the scene starts, slowing all time-scaled motion.
 */
using UnityEngine;

public class OutTro : MonoBehaviour
{
    [SerializeField]
    float timeScale = 0.1f;
	void Start ()
    {
        Time.timeScale = timeScale;
	}
}
