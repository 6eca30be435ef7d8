/*
 * Builds the first platforms of the three lanes and keeps track of which platform is last in each
 * lane, so recycled platforms can be placed after it and bonuses can spawn on it. Awake places two
 * blocks at each height (2, 6 and 10) and stores the further three in LastPlatforms, which
 * PoolingBlock reads and overwrites. Start picks the last upper and lower blocks from upBlocks and
 * downBlocks, and PollingPlatroms later replaces these as it recycles. Three coroutines loop for
 * the life of the component, each spawning its bonus on one of those two platforms after a random
 * wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LastPlatformControl : MonoBehaviour {
    [Header("CheckLastPlatform")]
    public GameObject lastPaltformUp;
    /// <summary>
    /// Holds the smallest value of LastPoint.x minus block x found so far in the Start scan; Start
    /// resets it to 10000.
    /// </summary>
    public float distatceUp;
    public GameObject[] upBlocks;
    public GameObject lastPaltformDown;
    public float distatceDown;
    public GameObject[] downBlocks;
    private GameObject LastPoint;

    [Header("FailBlock")]
    [SerializeField]
    GameObject BlockUp;
    Vector3 Up;
    Vector3 Middle;
    Vector3 Down;
    Vector3 Up1;
    Vector3 Middle1;
    Vector3 Down1;
    [SerializeField]
    public GameObject[] LastPlatforms;
    private GameObject PlatformsDestroy;
    private GameObject BlockDown1;
    public int RandomPos;
    [Header("Bonuses")]
    [SerializeField]
    GameObject sheild;
    private int waitsecondsForSheild;
    [SerializeField]
    GameObject freeze;
    private int waitsecondsForFreeze;
    [SerializeField]
    GameObject speed;
    private int waitsecondsForSpeed;
    void Awake()
    {
        // The integer RandomRange excludes its upper bound, so the first waits are 30–49, 50–59
        // and 60–78 seconds.
        waitsecondsForSheild = UnityEngine.Random.RandomRange(30, 50);
        waitsecondsForFreeze = UnityEngine.Random.RandomRange(50, 60);
        waitsecondsForSpeed = UnityEngine.Random.RandomRange(60, 79);

        // The float Range includes both ends, so each first block lands at an x from 11 to 20.
        Down = new Vector3(UnityEngine.Random.Range(11f, 20f), 2, 101.512f);
        Middle = new Vector3(UnityEngine.Random.Range(11f, 20f), 6, 101.512f);
        Up = new Vector3(UnityEngine.Random.Range(11f, 20f), 10, 101.512f);




        // The second block in each lane is 12 to 24 units further right, because 25 is excluded.
        // For example, Down.x 15 plus 20 gives Down1.x 35.
        Down1 = new Vector3(Down.x + (UnityEngine.Random.Range(12, 25)), 2, 101.512f);
        Middle1 = new Vector3(Middle.x + (UnityEngine.Random.Range(12, 25)), 6, 101.512f);
        Up1 = new Vector3(Up.x + (UnityEngine.Random.Range(12, 25)), 10, 101.512f);


        Instantiate(BlockUp, Up, transform.rotation);
        Instantiate(BlockUp, Middle, transform.rotation);
        Instantiate(BlockUp, Down, transform.rotation);

        // Only the further blocks are recorded, because the next recycled block in each lane is
        // placed after these.
        LastPlatforms[0] = Instantiate(BlockUp, Down1, transform.rotation);
        LastPlatforms[1] = Instantiate(BlockUp, Middle1, transform.rotation);
        LastPlatforms[2] = Instantiate(BlockUp, Up1, transform.rotation);

    }

    void Start()
    {
        StartCoroutine(SpawnSheild());
        StartCoroutine(SpawnFreeze());
        StartCoroutine(SpawnSpeed());


       // The start value is large, so the first block scanned replaces it.
       distatceUp = 10000;
       distatceDown = 10000;

       LastPoint = GameObject.Find("LastPoint");

        // Keeping the smallest LastPoint.x minus block x means the loop ends on the block with the
        // largest x, whether it is left or right of LastPoint. For example, with LastPoint at 50
        // and blocks at 30 and 45, the differences are 20 and 5, so the block at 45 wins. Because
        // the comparison is strict, a tie keeps the earlier block.
        foreach (GameObject boards in upBlocks)
        {
           if(LastPoint.transform.position.x - boards.transform.position.x < distatceUp)
           {
              distatceUp = LastPoint.transform.position.x - boards.transform.position.x;

                lastPaltformUp = boards;

            }
        }

        foreach (GameObject boards in downBlocks)
        {
            if (LastPoint.transform.position.x - boards.transform.position.x < distatceDown)
            {
                distatceDown = LastPoint.transform.position.x - boards.transform.position.x;

                lastPaltformDown = boards;

            }
        }

    }

 

    void FixedUpdate()
    {





    }

    /// <summary>
    /// Waits, draws the next wait, then spawns a shield over the last upper or lower platform. It
    /// then starts itself again, so the loop never ends while the component runs.
    /// </summary>
    IEnumerator SpawnSheild()
    {
        yield return new WaitForSeconds(waitsecondsForSheild);
        waitsecondsForSheild = UnityEngine.Random.RandomRange(30, 50);
        // Gives 0 or 1 because the upper bound is excluded, so one of the two branches always
        // runs.
        int UpOrDown = UnityEngine.Random.RandomRange(0, 2);
        if (UpOrDown == 0 )
        {
            // The shield goes 0.2 left of the platform at height 8, or at height 4 in the lower
            // lane. It is parented to the platform, so it moves with it when the platform is
            // recycled.
            GameObject ShieldU = Instantiate(sheild, new Vector3(lastPaltformUp.transform.position.x-0.2f, 8, lastPaltformUp.transform.position.z), sheild.transform.rotation);
            ShieldU.transform.SetParent(lastPaltformUp.transform);
        }
        else if(UpOrDown == 1)
        {
            GameObject ShieldD = Instantiate(sheild, new Vector3(lastPaltformDown.transform.position.x-0.2f, 4, lastPaltformDown.transform.position.z), sheild.transform.rotation);
            ShieldD.transform.SetParent(lastPaltformDown.transform);
        }
        
        StartCoroutine(SpawnSheild());
        
    }

    /// <summary>
    /// Same loop as SpawnSheild, with waits of 50–59 seconds.
    /// </summary>
    IEnumerator SpawnFreeze()
    {
        yield return new WaitForSeconds(waitsecondsForFreeze);
        waitsecondsForFreeze = UnityEngine.Random.RandomRange(50, 60);
        int UpOrDown = UnityEngine.Random.RandomRange(0, 2);
        if (UpOrDown == 0)
        {
            GameObject FreezeU = Instantiate(freeze, new Vector3(lastPaltformUp.transform.position.x - 0.2f, 8, lastPaltformUp.transform.position.z), freeze.transform.rotation);
            FreezeU.transform.SetParent(lastPaltformUp.transform);
        }
        else if (UpOrDown == 1)
        {
            GameObject FreezeD = Instantiate(freeze, new Vector3(lastPaltformDown.transform.position.x - 0.2f, 4, lastPaltformDown.transform.position.z), freeze.transform.rotation);
            FreezeD.transform.SetParent(lastPaltformDown.transform);
        }
        
        StartCoroutine(SpawnFreeze());
    }

    /// <summary>
    /// Same loop as SpawnSheild, with waits of 60–78 seconds.
    /// </summary>
    IEnumerator SpawnSpeed()
    {
        yield return new WaitForSeconds(waitsecondsForSpeed);
        waitsecondsForSpeed = UnityEngine.Random.RandomRange(60, 79);
        int UpOrDown = UnityEngine.Random.RandomRange(0, 2);
        if (UpOrDown == 0)
        {
            GameObject SpeedU = Instantiate(speed, new Vector3(lastPaltformUp.transform.position.x - 0.2f, 8, lastPaltformUp.transform.position.z), speed.transform.rotation);
            SpeedU.transform.SetParent(lastPaltformUp.transform);

        }
        else if (UpOrDown == 1)
        {
            GameObject SpeedD = Instantiate(speed, new Vector3(lastPaltformDown.transform.position.x - 0.2f, 4, lastPaltformDown.transform.position.z), speed.transform.rotation);
            SpeedD.transform.SetParent(lastPaltformDown.transform);

        }
        
        StartCoroutine(SpawnSpeed());
    }
}
