/*
 * Sets up and drives one play session. Start reads the stored level number from the PlayerPrefs
 * key levelConditions, shows only that level's hurdle set and extras, places the car, the
 * destination point and its icon, and gives the tk2dcam component a first countdown. start_level
 * later replaces that countdown once the task panel slides away, and ColorChange, called by iTween
 * when a panel finishes moving, brings back the driving or shooting controls that tk2dcam hides.
 * The menu, replay and level methods undo any time or audio freeze before loading another scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class play : MonoBehaviour {
    public GameObject island1;
	public GameObject island2, car, map;
    /// <summary>
    /// tk2dcam reads this each frame through the play component on the object named timer, and the
    /// countdown can end the game only while it is true.
    /// </summary>
    public bool levelStarted;

	/// <summary>
	/// One hurdle set per level at index level - 1. Start turns all eight off and then turns on
	/// only the current one.
	/// </summary>
	public GameObject[] levels_hurdles = new GameObject[8];

    public GameObject arrow;

    public GameObject bDog, bDog2, prison;
    public GameObject destIcon, destIcon2, pPoint;

    public GameObject shootBoat, shootBoat2;

	// Use this for initialization
	void Start () {


        TsAdsManager.InitializeAdmobInterstitial();
        TsAdsManager.HideAdmob();
        bDog.SetActive(false);
        bDog2.SetActive(false);
        prison.SetActive(false);
        // Time and audio are reset here because pause_game and stuck freeze them, and both
        // settings are global rather than per scene.
        Time.timeScale = 1;
        AudioListener.pause = false;
        // Physics moves the car, but ColorChange below turns it kinematic again when gunControle
        // is set.
        car.GetComponent<Rigidbody>().isKinematic = false;
        levelStarted = true;
        // Shows the controls and HUD at once. start_level calls it again through iTween after the
        // task panel has slid off.
        ColorChange();
		for(int i = 0 ;i <levels_hurdles.Length;i++)
		{
			levels_hurdles [i].SetActive (false);
		}
		// Expected to be 1 through 8, because levels other than 1 index
		// levels_hurdles[currentLevel - 1] and the array has eight slots.
		int currentLevel = PlayerPrefs.GetInt ("levelConditions");
		print ("You are playing level No"+ currentLevel);
		Debug.Log ("Current level is " + currentLevel);
		
		 // Each level block sets the car's pose, moves pPoint, reparents destIcon onto pPoint with
		 // zero local offset and rotation so it sits on the point, and sets a first countdown.
		 // Level 1 also enables its hurdle here because the else below handles only the other
		 // levels.
		 if (currentLevel == 1 ) {
            car.transform.position = new Vector3(568.7f,-6.2f,-453);
            car.transform.rotation = Quaternion.Euler(0, 0, 0);

            pPoint.transform.localPosition = new Vector3(718.3f, -3.6f, -18.5f);
            pPoint.transform.rotation = Quaternion.Euler(0, 0, 0);
            destIcon.transform.parent = pPoint.transform;
            destIcon.transform.localPosition = Vector3.zero;
            destIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
			// start_level overwrites this with the run's real time, so for level 1 the 120 here
			// becomes 150.
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count= 120;
			levels_hurdles[0].SetActive (true);
		}
		else{
            // For example, level 4 enables levels_hurdles[3].
            levels_hurdles[currentLevel - 1].SetActive(true);
		}
		if (currentLevel == 2) {
			car .transform.position = new Vector3(868.6f, -6.2f, -259.7f);
			car .transform.rotation  =  Quaternion.Euler(0, 18, 0);
            // The prison appears only in level 2; Start turned it off above.
            prison.SetActive(true);
            pPoint.transform.localPosition = new Vector3(824.4f, -3.6f, 768.9f);
            pPoint.transform.rotation = Quaternion.Euler(0, 90, 0);
            destIcon.transform.parent = pPoint.transform;
            destIcon.transform.localPosition = Vector3.zero;
            destIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 100;
		}
		if (currentLevel == 3) {
			car .transform.position = new Vector3(-1001.3f, -6.2f, 2.8f);
			car .transform.rotation  =  Quaternion.Euler(0, 63, 0);

            pPoint.transform.localPosition = new Vector3(-25f, -3.6f, 320f);
            pPoint.transform.rotation = Quaternion.Euler(0, 90, 0);
            destIcon.transform.parent = pPoint.transform;
            destIcon.transform.localPosition = Vector3.zero;
            destIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 150;
		}
		if (currentLevel == 4) {
			car .transform.position = new Vector3(-71.8f, -6.2f, 124.1f);
			car .transform.rotation  =  Quaternion.Euler(0, 180, 0);
            // Both bDog objects were turned off at the top of Start and appear only in level 4.
            bDog.SetActive(true);
            bDog2.SetActive(true);


            pPoint.transform.localPosition = new Vector3(694.8f, -3.6f, -24.1f);
            pPoint.transform.rotation = Quaternion.Euler(0, 90, 0);
            destIcon.transform.parent = pPoint.transform;
            destIcon.transform.localPosition = Vector3.zero;
            destIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 90;
		}
		if (currentLevel == 5) {
			car .transform.position = new Vector3(628f, -6.2f, -552);
			car .transform.rotation  =  Quaternion.Euler(0, 69, 0);
            // Only the first boat appears in level 5, and level 7 shows both. onHit stops these
            // boats when they are hit.
            shootBoat.SetActive(true);
			pPoint.transform .localPosition = new Vector3(305, -3.6f, -206f);
			pPoint.transform.rotation  =  Quaternion.Euler(0, 90, 0);
            destIcon.transform.parent = pPoint.transform;
            destIcon.transform.localPosition = Vector3.zero;
            destIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 90;
		}
		if(currentLevel == 6){
			// Level 6 uses level 5's car pose and level 1's destination.
			car .transform.position = new Vector3(628f, -6.2f, -552);
			car .transform.rotation  =  Quaternion.Euler(0, 69, 0);
			pPoint.transform.localPosition = new Vector3(718.3f, -3.6f, -18.5f);
			pPoint.transform.rotation  =  Quaternion.Euler(0, 0, 0);
            destIcon.transform.parent = pPoint.transform;
            destIcon.transform.localPosition = Vector3.zero;
            destIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 130;
		}
		if(currentLevel == 7){
			car.transform.position = new Vector3(-81.2f,-6.2f,-42.5f);
			car .transform.rotation  =  Quaternion.Euler(0, 180, 0);
            shootBoat.SetActive(true);
            shootBoat2.SetActive(true);
			pPoint.transform .localPosition = new Vector3(305, -3.6f, -206f);
			pPoint.transform.rotation  =  Quaternion.Euler(0, 90, 0);
            destIcon.transform.parent = pPoint.transform;
            destIcon.transform.localPosition = Vector3.zero;
            destIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 100;
		}
		if(currentLevel == 8){
			car .transform.position = new Vector3(-365f, -6.2f, 194f);
			car .transform.rotation  =  Quaternion.Euler(0, 85, 0);
			pPoint.transform.localPosition = new Vector3(-25f, -3.6f, 320f);
			pPoint.transform.rotation  =  Quaternion.Euler(0, 90, 0);
            destIcon.transform.parent = pPoint.transform;
            destIcon.transform.localPosition = Vector3.zero;
            destIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 130;
		}
	}

    /// <summary>
    /// A timeScale of 0 stops physics and everything driven by scaled time, including the tk2dcam
    /// countdown, which subtracts Time.deltaTime.
    /// </summary>
    void stuck()
    {
        print("IN Stuck");
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

	// Update is called once per frame
	void Update () {

	}

	void resume_game()
	{
		// The pause screen slides up to y 10 after 0.5 s, and ColorChange then brings the controls
		// and HUD back.
		iTween.MoveTo (GameObject.Find ("pause_screen") , iTween.Hash("y" , 10f ,"time" ,1f,"delay" ,0.5f, "easetype" , iTween.EaseType.linear ,"oncomplete" , "ColorChange", "oncompletetarget" , this.gameObject)); 
        car.GetComponent<CollisionScript>().paus = false;
        // Cancels the del coroutine started by pause_game. If resume comes within its one-second
        // wait, this stops it from setting timeScale to 0 after play has resumed.
        GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().StopAllCoroutines();
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

	void ColorChange()
	{
		Debug.Log ("color change");
        Debug.Log("showing canvas");
        // In shooting mode the shooter is placed at a fixed spot and the car is made kinematic so
        // physics cannot move it. Otherwise the Gas, Brake and Steering Wheel images return to
        // full alpha, undoing the zero alpha that tk2dcam sets on pause or timeout.
        if (car.GetComponent<CollisionScript>().gunControle)
        {
            car.GetComponent<CollisionScript>().shooter.SetActive(true);
            car.GetComponent<CollisionScript>().shooter.transform.position= new Vector3(302.34f, -6.42f, -204.4f); 
            car.GetComponent<Rigidbody>().isKinematic = true;
        }
        else
        {
            GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            car.GetComponent<Rigidbody>().isKinematic = false;
        }
       
        // Moves timer and pause_button back to their local HUD positions in 0.1 s, reversing
        // tk2dcam, which pushes both to y 4.
        iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("x", -3.36f, "y", 2.56f, "z", 1.23f, "time", 0.1f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 1.88f, "time", 0.1f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
        map.SetActive(true);
    }

	void goto_menu()
	{
		TsAdsManager.VisibleAdmob();
		TsAdsManager.ShowAdmobInterstitial();
		// Reset before loading, because timeScale and the audio pause carry into the menu scene.
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("menu");
	}

	void replay_game ()
	{
		Time.timeScale = 1;
        AudioListener.pause = false;
        // Writes back the same level number, so reloading playscreen runs Start again for the same
        // level.
        int a = PlayerPrefs.GetInt("levelConditions");
		PlayerPrefs.SetInt("levelConditions",a);
		Application.LoadLevel("playscreen");
	}

	void start_level()
	{
		Time.timeScale = 1;
        AudioListener.pause = false;
        int a = PlayerPrefs.GetInt("levelConditions");

		// Level 1 uses the panel named level_task_screen and the other levels add their number.
		// For example, level 3 slides level_task_screen_3 to local y 10 and then calls
		// ColorChange.
		if (a == 1) {
			iTween.MoveTo (GameObject.Find ("level_task_screen"), iTween.Hash ("x", 0f, "y", 10f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "ColorChange", "oncompletetarget", this.gameObject)); 
		} else {
			iTween.MoveTo (GameObject.Find ("level_task_screen_" + a), iTween.Hash ("x", 0f, "y", 10f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "ColorChange", "oncompletetarget", this.gameObject)); 
		}
        car.GetComponent<Rigidbody>().isKinematic = false;
        levelStarted = true;
        int currentLevel = PlayerPrefs.GetInt("levelConditions");

		 // These counts replace the ones set in Start and give the time for the actual run. For
		 // example, level 5 gets 250 seconds, which shows as 04:10.
		 if (currentLevel == 1 ) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 150;
		}
		else if (currentLevel == 2 ) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 170;
		}
		else if (currentLevel == 3 ) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 220;
		}
		else if (currentLevel == 4 ) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 140;
		}
		else if (currentLevel == 5 ) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 250;
		}
		else if (currentLevel == 6 ) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 150;
		}
		else if (currentLevel == 7 ) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 280;
		}
		else if (currentLevel == 8 ) {
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam> ().count = 280;
		}
	}
	void next_level()
	{
		int a = PlayerPrefs.GetInt ("levelConditions");
		print ("You was playing level" + a);
		// Saves the next level number before loading levelselection, so finishing level 3 stores
		// 4.
		PlayerPrefs.SetInt("levelConditions", a + 1);
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("levelselection");
	}
	void game_finished()
	{
		// Same reset as goto_menu, without the ad calls.
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel ("menu");
	}
}
