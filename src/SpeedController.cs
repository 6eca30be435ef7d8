/*
 * Speed pickup. When the object named "Player" enters its trigger, it spawns an effect that lasts
 * 0.7 seconds, sets PlayerController.speedCheck and destroys itself. It also destroys itself once
 * it is left of "DestroyPoint".
 */
using UnityEngine;

public class SpeedController : MonoBehaviour
{
    [SerializeField]
    GameObject SpeedPS;
    private GameObject DestroyPoint;

    void Start()
    {
        DestroyPoint = GameObject.Find("DestroyPoint");
    }
    private void OnTriggerEnter2D(Collider2D Player)
    {
        if (Player.gameObject.name == "Player")
        {
            GameObject speed = Instantiate(SpeedPS, transform.position, Quaternion.identity);
            Destroy(speed, 0.7f);
            PlayerController.speedCheck = true;
            Destroy(gameObject);
        }

    }
    void Update()
    {
        if (transform.position.x < DestroyPoint.transform.position.x)
        {
            Destroy(gameObject);
        }
    }
}
