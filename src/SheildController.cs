/*
 * Shield pickup. When the object named "Player" enters its trigger, it spawns an effect that lasts
 * 0.7 seconds, sets PlayerController.sheildCheck and destroys itself. It also destroys itself once
 * it is left of "DestroyPoint".
 */
using UnityEngine;

public class SheildController : MonoBehaviour
{
    [SerializeField]
    GameObject sheildPS;
    private GameObject DestroyPoint;

    void Start()
    {
        DestroyPoint = GameObject.Find("DestroyPoint");
    }
    private void OnTriggerEnter2D(Collider2D Player)
    {
        if (Player.gameObject.name == "Player")
        {
            GameObject sheild =Instantiate(sheildPS, transform.position, Quaternion.identity);
            Destroy(sheild, 0.7f);
            PlayerController.sheildCheck = true;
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
