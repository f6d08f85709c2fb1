using UnityEngine;

public class CheckLoadVideoToOffObj : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Hides this object on the first frame no video is loaded; it stays hidden because Update
        // stops once inactive.
        if (!AdColonyControllerB.instan.IsLoadVideoAdcolony())
        {
            this.gameObject.SetActive(false);
        }
    }
}
