/*
 * Keeps the attached PatrolBehaviour switched off until a Player-tagged collider enters this
 * trigger, which switches it on; nothing here switches it off again.
 */
using CreativeSpore.SmartColliders;

public class OneWayTrip : UnityEngine.MonoBehaviour 
{
    void Awake()
    {
        this.GetComponent<PatrolBehaviour>().isControllInCameraMove = false;
        this.GetComponent<PatrolBehaviour>().enabled = false;
    }
    // Use this for initialization
    void Start () 
    {
		
	}	
	// Update is called once per frame
	void Update ()
    {		
	}
    void OnTriggerEnter2D(UnityEngine.Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            GetComponent<PatrolBehaviour>().enabled = true;
        }
    }
}
