/*
 * As soon as the object wakes, places one block in each of three lanes, at heights 2, 6 and 10 and
 * a random x from 11 to 20, using this object's rotation. Start looks up the "DestroyPoint" and
 * "FailGame" objects by name.
 */
using UnityEngine;

public class PlatformsGeneraton : MonoBehaviour
{
    [SerializeField]
    GameObject BlockUp;
    Vector3 Up;
    Vector3 Middle;
    Vector3 Down;
    private GameObject PlatformsDestroy;
    private GameObject BlockDown1;
    public int RandomPos;

    void Awake()
    {
        Down = new Vector3(UnityEngine.Random.Range(11f, 20f), 2, 101.512f);
        Middle = new Vector3(UnityEngine.Random.Range(11f, 20f), 6, 101.512f);
        Up = new Vector3(UnityEngine.Random.Range(11f, 20f), 10, 101.512f);
        Instantiate(BlockUp, Up, transform.rotation);
        Instantiate(BlockUp, Middle, transform.rotation);
        Instantiate(BlockUp, Down, transform.rotation);
    }

    void Start()
    {
        PlatformsDestroy = GameObject.Find("DestroyPoint");
        BlockDown1 = GameObject.Find("FailGame");

    }
}
