/*
 * Moves the runner to the right at a speed that grows over time, and applies the shield, freeze
 * and speed bonuses. Other code sets the static sheildCheck, freezeCheck or speedCheck flags.
 * Update then starts the matching coroutine, which sets its own timer flag, and FixedUpdate drains
 * that bonus's timer image while the flag is set. Static fields such as life, moveSpeed, CheckSwap
 * and freezeForPauseMenu are shared with the score, swipe and pause code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
public static float moveSpeed = 7f;

[SerializeField] GameObject sheildOgj;
 
[SerializeField] Image TimeSheildBonus;
[SerializeField] Image TimeFreezeBonus;
[SerializeField] Image TimeSpeedBonus;

 public static bool groundedForSwap;

    Rigidbody2D myRigibody;
    Collider2D MyCollider;
    public static int life;
    public static bool freezeForPauseMenu;

    public static bool sheildCheck, freezeCheck, speedCheck;
    public static bool CheckSwap;

    bool sheildTimer, freezeTimer, speedTimer;

    float sheildTimeLong, freezeTimeLong, speedTimeLong;


    private void Awake() {
        CheckSwap = true;
        life = 1;
        
        // Overrides the field initializer on each scene load, since a static field otherwise keeps
        // the last run's speed.
        moveSpeed = 10f;
    }

    void Start()
    {
        myRigibody = GetComponent<Rigidbody2D>();
        MyCollider = GetComponent<Collider2D>();
    }

    void Update()
    {
          // Falling below y = 1 snaps the player back to y = 2.252.
          if(transform.position.y < 1) {
                    transform.position = new Vector3(transform.position.x, 2.252f, transform.position.z);
                } 

        // Each coroutine clears its check flag before its first yield, so one trigger starts
        // exactly one coroutine.
        if(sheildCheck) {
                StartCoroutine(SheilOn());
        }
        if(freezeCheck) {
            StartCoroutine(timeFreeze());
        }
        if(speedCheck) {
            StartCoroutine(SpeedBonus());
        }

        // Speed rises by 0.07 units per second, so it goes from 10 to 14.2 after one minute.
        moveSpeed += 0.07f * Time.deltaTime;

        myRigibody.velocity = new Vector2(moveSpeed, myRigibody.velocity.y );


        
    }

    private void FixedUpdate()
    {

        if(speedTimer) {
        TimeSpeedBonus.fillAmount -= 0.8f/ (PlayerPrefs.GetInt("speedUpgrade") * 0.5f + 1) * Time.deltaTime;

        }

        if(sheildTimer) {
        // The drain rate matches the shield duration: at level 2 the divisor is 2, so the fill
        // drops 0.2 per second and empties in the 5 seconds that SheilOn waits.
        TimeSheildBonus.fillAmount -= 0.4f/ (PlayerPrefs.GetInt("sheildUpgrade") * 0.5f + 1) * Time.deltaTime;

        }
        if(freezeTimer) {
        TimeFreezeBonus.fillAmount -= 0.4f/ (PlayerPrefs.GetInt("freezeUpgrade") * 0.5f + 1) * Time.deltaTime;
        }
    }

    IEnumerator SheilOn() {
        sheildOgj.SetActive(true);
        life = 99999999;
        TimeSheildBonus.gameObject.SetActive(true);
        TimeSheildBonus.fillAmount = 1;
        sheildCheck = false;
        sheildTimer = true;
        yield return new WaitForSeconds(2.5f * (PlayerPrefs.GetInt("sheildUpgrade") * 0.5f + 1));
        TimeSheildBonus.gameObject.SetActive(false);

        sheildTimer = false;
        sheildOgj.SetActive(false);
        // life goes back to 1 only if the speed bonus is not also keeping it raised.
        if(!speedTimer) {
            life = 1;
        }
    }

    IEnumerator timeFreeze() {
        Time.timeScale = 0.6f;
        TimeFreezeBonus.gameObject.SetActive(true);
        freezeCheck = false;
        TimeFreezeBonus.fillAmount = 1;
        freezeForPauseMenu = true;
        freezeTimer = true;
        // WaitForSeconds uses scaled time, so at a time scale of 0.6 a 2.5-second wait lasts about
        // 4.2 real seconds.
        yield return new WaitForSeconds(2.5f * (PlayerPrefs.GetInt("freezeUpgrade") * 0.5f + 1));
        TimeFreezeBonus.gameObject.SetActive(false);

        freezeTimer = false;
        freezeForPauseMenu = false;
        Time.timeScale = 1f;
    }

    IEnumerator SpeedBonus() {
        CheckSwap = false;
        TimeSpeedBonus.gameObject.SetActive(true);
        TimeSpeedBonus.fillAmount = 1;
        float chekNowSpeed = moveSpeed;
        moveSpeed = 100f;
        this.transform.position = new Vector3(transform.position.x, 6.338927f, transform.position.z);
        life = 99999999;
        speedCheck = false;
        speedTimer = true;
        yield return new WaitForSeconds(1.25f * (PlayerPrefs.GetInt("speedUpgrade") * 0.5f + 1));
        // AfterSpeed keeps life raised for 2 more seconds after the speed bonus ends, unless the
        // shield is active at that point.
        StartCoroutine(AfterSpeed());
        TimeSpeedBonus.gameObject.SetActive(false);

        speedTimer = false;
        moveSpeed = chekNowSpeed;
        
        CheckSwap = true;


    }

    IEnumerator AfterSpeed() {
        yield return new WaitForSeconds(2f);
        if(!sheildTimer) {
            life = 1;
        }
    }

   
}
