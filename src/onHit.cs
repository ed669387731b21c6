/*
 * Stops a boat and reports a hit to the CollisionScript on the object named police_bus, both when
 * a trigger enters this object and when something collides with it. The tag picks the boat: b1
 * stops shootBoat and sets shooted, b2 stops shootBoat2 and sets shooted2, and both then call
 * start_fading. Any other tag does nothing.
 */
using UnityEngine;

public class onHit : MonoBehaviour {

    public GameObject shootBoat;
    public GameObject shootBoat2;
    public CollisionScript myScript;

	// Use this for initialization
	void Start () {
        // Looked up by name once, so an object named police_bus with a CollisionScript must exist
        // when Start runs.
        myScript = GameObject.Find("police_bus").GetComponent<CollisionScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        print("in triggggg");
        if (this.gameObject.tag == "b1")
        {
            print("In b1");
            shootBoat.GetComponent<SWS.splineMove>().Stop();
            myScript.shooted = true;
            myScript.start_fading();
        }

        else if (this.gameObject.tag == "b2")
        {
            print("In b2");
            shootBoat2.GetComponent<SWS.splineMove>().Stop();
            myScript.shooted2 = true;
            myScript.start_fading();
        }
    }

     void OnCollisionEnter(Collision c)
     {

         if (this.gameObject.tag == "b1")
         {
             print("In b1");
             shootBoat.GetComponent<SWS.splineMove>().Stop();
             myScript.shooted = true;
             myScript.start_fading();
         }

         else if (this.gameObject.tag == "b2")
         {
             print("In b2");
             shootBoat2.GetComponent<SWS.splineMove>().Stop();
             myScript.shooted2 = true;
             myScript.start_fading();
         }
     }
}
