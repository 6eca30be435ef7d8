/*
 * Freeze pickup. When the object named "Player" enters its trigger, it spawns an effect that lasts
 * 0.7 seconds, sets PlayerController.freezeCheck and destroys itself. It also destroys itself once
 * it is left of "DestroyPoint".
 */
using UnityEngine;

public class FreezeController : MonoBehaviour
{
    [SerializeField]
    GameObject freezePS;
    private GameObject DestroyPoint;

    void Start()
    {
        DestroyPoint = GameObject.Find("DestroyPoint");
    }
    private void OnTriggerEnter2D(Collider2D Player)
    {
        if (Player.gameObject.name == "Player")
        {
            GameObject freeze = Instantiate(freezePS, transform.position, Quaternion.identity);
            Destroy(freeze, 0.7f);
            PlayerController.freezeCheck = true;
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
