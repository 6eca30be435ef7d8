using UnityEngine;
using UnityEngine.EventSystems;

public class SwapController : MonoBehaviour, IBeginDragHandler, IDragHandler


{
    public GameObject Capsule;

    AudioSource SwapSound;

    public void OnBeginDrag(PointerEventData eventData)
     {
           // if swap between up and down position
         if(Mathf.Abs(eventData.delta.y) > Mathf.Abs(eventData.delta.x)) {
            if(eventData.delta.y>0 && eventData.delta.y >0 ) {
               if(Capsule.transform.position.y < 10 && PlayerController.CheckSwap) {
                  SwapSound.Play();
                  Capsule.transform.Translate(new Vector3(0,2,0));
                    
               }
            } 
            if(eventData.delta.y<0 && eventData.delta.y <0 ) {
               if(Capsule.transform.position.y > 2.338524f && PlayerController.CheckSwap) {
                SwapSound.Play();
                     Capsule.transform.Translate(new Vector3(0,-2,0));
                     
                     }
            }
        
         }


     }
     public void OnDrag(PointerEventData eventData)
       {
         //It gets called all the time you hold down your mouse
       }

    // Start is called before the first frame update
    void Start()
    {
        SwapSound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
