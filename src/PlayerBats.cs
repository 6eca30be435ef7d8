/*
 * Activates the bat at the index saved under "BatsShopArray"; with no saved value the index is 0.
 */
using UnityEngine;

public class PlayerBats : MonoBehaviour
{
    public GameObject[] Bats = new GameObject[10];
    
    void Awake()
    {
        Bats[PlayerPrefs.GetInt("BatsShopArray")].SetActive(true);
      
    }

    void Update()
    {
        
    }
}
