/*
 * Runs the level countdown along with the pause and timeout flows. Each frame, Update lowers count
 * and writes it as mm:ss on the Timer text mesh. When count reaches 0 in a started, unpaused,
 * unfinished level, Update hides the HUD and controls, slides in the game over screen and marks
 * the car's CollisionScript as game over. pause_game hides the same elements and freezes time a
 * second later through del, and play's ColorChange and resume_game undo these steps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class tk2dcam : MonoBehaviour {
	public tk2dTextMesh timer;

	public GameObject car, map;
	public float count = 200;
    bool gameover;
	// Use this for initialization
	void Start () {
		timer = GameObject.Find ("Timer").GetComponent<tk2dTextMesh> ();
        gameover = false;
        count = 200;
        // Time 0 hides the timer and pause button at once by moving them to y 4; play.ColorChange
        // moves them back.
        iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        map.SetActive(false);

    }
	
	// Update is called once per frame
	void Update () {

        bool levelCompleted = GameObject.Find("police_bus").GetComponent<CollisionScript>().level_completed;
        bool levelStarted = GameObject.Find("timer").GetComponent<play>().levelStarted;
        gameover = car.GetComponent<CollisionScript>().game_over;
		// All five conditions must hold. Setting game_over at the end of this block makes the
		// check fail from the next frame on, so the block runs once.
		if (count <= 0 && !gameover && !levelCompleted && levelStarted && !car.GetComponent<CollisionScript>().paus) {

            iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
            map.SetActive(false);
            Debug.Log("hiding canvas");
            car.GetComponent<CollisionScript>().shooter.SetActive(false);
            GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            // Slides in over 1 s after a 0.5 s delay and then calls unityAdd on this object.
            iTween.MoveTo(GameObject.Find("game_over_screen"), iTween.Hash("y", 0f, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "unityAdd", "oncompletetarget", this.gameObject));
            car.GetComponent<Rigidbody>().isKinematic = true;
            gameover = car.GetComponent<CollisionScript>().game_over = true;
		}
		
		// count is in seconds and falls by frame time, stopping at 0. For example, 125.7 shows as
		// 02:05.
		count = Mathf.Max(count - Time.deltaTime, 0);
		float minutes = Mathf.FloorToInt(count / 60);
		float sec = Mathf.FloorToInt(count % 60);

		timer.text = string.Format("{0:00}:{1:00}",minutes,sec);
	}
    

    void unityAdd()
    {
        TsAdsManager.ShowUnityAd();
        // The short delay lets the ad call go first and then stuck sets timeScale to 0. Invoke
        // counts scaled time, which is still running at this point.
        Invoke("stuck",0.1f);
    }

    void stuck()
    {
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

	void pause_game()
	{
        // Pausing is ignored once the car has collided. Setting paus also blocks the timeout check
        // in Update.
        if (!car.GetComponent<CollisionScript>().collided)
        {
            car.GetComponent<CollisionScript>().paus = true;
            car.GetComponent<Rigidbody>().isKinematic = true;
            car.GetComponent<CollisionScript>().shooter.SetActive(false);

            Debug.Log("hiding canvas");

            GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            // del waits one second of scaled time before freezing, which lets the pause screen
            // tween below (0.5 s delay plus 0.25 s) finish first.
            StartCoroutine(del());

            AudioListener.pause = true;
            iTween.MoveTo(GameObject.Find("pause_screen"), iTween.Hash("y", 0f, "time", 0.25f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            map.SetActive(false);
            iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
        }
	}

	IEnumerator del()
	{
		yield return new WaitForSeconds(1);
		Time.timeScale = 0;
	}
}
