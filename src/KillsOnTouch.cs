/*
 * Kills any object tagged Player that enters this trigger, through its SmartPlatformController.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;
public class KillsOnTouch : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            coll.gameObject.GetComponent<SmartPlatformController>().Kill();
        }
    }
}
