using UnityEngine;

public class setRotation : MonoBehaviour {
    public GameObject b1, b2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Sets an absolute rotation, replacing any rotation b1 had before.
    /// </summary>
    public void setB1()
    {
        b1.transform.rotation = Quaternion.Euler(0, -90, 90);
    }

    public void setB2()
    {
        b2.transform.rotation = Quaternion.Euler(0, 90, -90);
    }
}
