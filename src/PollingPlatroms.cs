/*
 * Recycles a platform in the upper or lower lane. Once it passes left of "DestroyPoint", it jumps
 * to just after that lane's last platform held by LastPlatformControl and becomes the lane's new
 * last platform.
 */
using UnityEngine;

public class PollingPlatroms : MonoBehaviour
{
    private GameObject PlatformsDestroy;
    private GameObject LastPoint;
    private int RandomPos;
    private int RandomWidthDown1;
    private int RandomWidthUp1;
    LastPlatformControl lastScript;


    void Start()
    {
        PlatformsDestroy = GameObject.Find("DestroyPoint");
        LastPoint = GameObject.Find("LastPoint");
        lastScript = FindObjectOfType<LastPlatformControl>();
    }

    void Update()
    {
        if (gameObject.transform.position.x < PlatformsDestroy.transform.position.x)
        {
            // Gives a value from 0 to 6. Values 0 to 3 change the widths: 0 resets both, 1 rerolls
            // the upper one, 2 the lower one, and 3 both, each to 0 or 1. Values 4 to 6 keep the
            // previous widths.
            RandomPos = UnityEngine.Random.Range(0, 7);

            if (RandomPos == 0)
            {
                RandomWidthUp1 = 0;
                RandomWidthDown1 = 0;
            }
            else if (RandomPos == 1)
            {
                RandomWidthUp1 = UnityEngine.Random.Range(0, 2);
            }
            else if (RandomPos == 2)
            {
                RandomWidthDown1 = UnityEngine.Random.Range(0, 2);
            }
            else if (RandomPos == 3)
            {
                RandomWidthUp1 = UnityEngine.Random.Range(0, 2);
                RandomWidthDown1 = UnityEngine.Random.Range(0, 2);
            }



            // The lane is chosen by height: below 7 is the lower lane and exactly 7 the upper one,
            // and a platform at any other height is not moved. The new x is the last platform's x
            // plus 2.5, plus 5 more when the width is 1; for example, a last platform at 40 gives
            // 42.5 or 47.5.
            if (transform.position.y < 7)
            {

                transform.position = new Vector3(lastScript.lastPaltformDown.transform.position.x + 2.5f + (5 * RandomWidthDown1), transform.position.y, transform.position.z);

                // Updating the reference at once makes the next recycled platform follow this one,
                // and bonuses spawn on it.
                lastScript.lastPaltformDown = gameObject;
            }
            else if (transform.position.y == 7)
            {
                transform.position = new Vector3(lastScript.lastPaltformUp.transform.position.x + 2.5f + (RandomWidthUp1 * 5), transform.position.y, transform.position.z);

                lastScript.lastPaltformUp = gameObject;
            }








        }
    }
}
