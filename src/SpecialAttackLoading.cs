using UnityEngine;
using UnityEngine.UI;

public class SpecialAttackLoading : MonoBehaviour
{
    public Image loadingCover;

    private Hudscript hud;

    // Start is called before the first frame update
    void Start()
    {
        hud = FindObjectOfType<Hudscript>();
    }

    // Update is called once per frame
    void Update()
    {
        // The cover drains 0.001 per frame, so it depends on frame rate. At 60 fps it takes about
        // 16.7 seconds.
        if (loadingCover.fillAmount > 0 && !hud.specialAttackPressed)
        {
            loadingCover.fillAmount -= 0.001f;
        }
        else
        {
            loadingCover.gameObject.SetActive(false);
            loadingCover.fillAmount = 1;
        }

        // The HUD flag is cleared right after it is read, so one press restarts the cover only
        // once.
        if(hud.specialAttackPressed)
        {
            loadingCover.gameObject.SetActive(true);
            hud.specialAttackPressed = false;
        }
    }
}
