using UnityEngine;

/// <summary>
/// The in-game buttons: the settings state, the pause while the heart popup is shown, and the tap
/// on the extra-heart button.
/// </summary>
public class ButtonGame : MonoBehaviour
{
    public static ButtonGame instan;
    public bool isSetting;

    RaycastHit hit;

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            VideoToGetHeart videoToGetHeart = hit.collider.GetComponent<VideoToGetHeart>();
            if (videoToGetHeart != null)
            {
                videoToGetHeart.OnVideoToAddHeart();
            }
        }
    }

    public void PauseGameVideoAddHeart()
    {
        Time.timeScale = VideoToGetHeart.instan.isPobupOn ? 0 : 1;
    }
}
