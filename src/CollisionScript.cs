/*
 * Ends or finishes a level based on what the car touches. A hazard ends the run. Reaching the
 * object named "intermediate" leads to a cutscene in most levels, unlocks the next level in
 * PlayerPrefs and then slides in a result screen. The contact handlers freeze the car's Rigidbody,
 * hide the Gas, Brake and Steering Wheel images and switch scene objects on or off. Update then
 * times each cutscene with t, t2 or t3, restores the camera and audio, and either shows a screen
 * or hands driving back. Levels 5 and 7 switch to a boat-shooting setup that Update completes
 * through the shooted flags, and levels 6 and 8 need two passes through "intermediate", counted by
 * int_count. Every result-screen tween ends in stuck, directly or after an ad, which sets
 * Time.timeScale to 0 until Start sets it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollisionScript : MonoBehaviour
{ 
	/// <summary>
	/// Scene objects assigned in the Inspector. anim through anim4 are the cutscene objects toggled
	/// per level, and m_camera is switched off while a cutscene or the shooting setup runs.
	/// </summary>
	public GameObject shooter, map, car, instant_car, bMan, gun,
		dbDog, prison, bDog, bDog2, destIcon, destIcon2, arrow, arrow2,
		shootBoat, shootBoat2, fadeImg, anim3, anim4, anim, anim2, m_camera,
		cliffsNearBoat;
	/// <summary>
	/// Alpha that fadeIn counts down from 1 in steps of 0.1. fadeIn puts it back to 1 once it
	/// reaches 0, so the fade can run again.
	/// </summary>
	public  float tranparancy1 = 1f;
	/// <summary>
	/// t, t2 and t3 are the seconds elapsed in the isAnimStarted, isAnim2started and isAnim3started
	/// phases. Each is exactly 0 only on its phase's first frame, which is how Update detects that
	/// frame. tranparancy is the alpha fadeOut counts up by 0.1.
	/// </summary>
	public float t, t2, t3, tranparancy;
	/// <summary>
	/// Set true when level 5 or 7 switches from driving to the shooting setup.
	/// </summary>
	public  bool gunControle = false;
	/// <summary>
	/// Each flag starts one timed phase in Update. isAnimStarted is the final cutscene that ends in
	/// a result screen. isAnim2started is the first-stage cutscene of levels 6 and 8, which hands
	/// control back to the driver. isAnim3started is the prisoner sequence timed by t3.
	/// </summary>
	public bool isAnimStarted;
	public bool isAnim2started;
	public bool isAnim3started;
	/// <summary>
	/// Update reads shooted and shooted2 to finish the boat-shooting levels and clears them after
	/// acting, so each completion runs once per time they are set.
	/// </summary>
	public bool shooted2, shooted, firstt, level_c;
	/// <summary>
	/// collided stops every "intermediate" branch once a level's final cutscene has started, and
	/// game_over stops them after a hazard hit.
	/// </summary>
	public bool first, second, third, game_over, five, collided, intermediate_collided;
	/// <summary>
	/// Set when a level is finished. OnCollisionEnter ignores hits while it is true.
	/// </summary>
	public bool level_completed;
	/// <summary>
	/// While true, contacts with "intermediate" are ignored.
	/// </summary>
	public bool paus;
	/// <summary>
	/// Counts finished first-stage cutscenes in levels 6 and 8. At 0, the next pass through
	/// "intermediate" starts the first stage; at 1, it finishes the level. Only Update raises it.
	/// </summary>
	public int int_count;
	/// <summary>
	/// Lets the isAnim3started phase deactivate "Prison" once. Every phase end resets it to false.
	/// </summary>
	public bool climbed;
	/// <summary>
	/// Resets the run state and the default objects. Time.timeScale and AudioListener.pause are
	/// global and persist across scene loads, so they are restored here after stuck has frozen
	/// them.
	/// </summary>
	void Start()
	{
		t = 0;
		t2 = 0;
		t3 = 0;
		bMan.SetActive(true);
		cliffsNearBoat.SetActive(true);
		shootBoat.SetActive(false);
		shootBoat2.SetActive(false);
		arrow.SetActive(false);
		arrow2.SetActive(false);
		anim.SetActive(false);
		anim2.SetActive(false);
		anim3.SetActive(false);
		anim4.SetActive(false);
		isAnimStarted = false;
		isAnim2started = false;
		isAnim3started = false;
		collided = false;
		intermediate_collided = false;
		gunControle = false;
		int_count = 0;
		climbed = false;
		game_over = false;
		
		Time.timeScale = 1;
		AudioListener.pause = false;
	}
	/// <summary>
	/// Reads the current level from the "levelConditions" PlayerPrefs key and dispatches on the
	/// other collider: hazard tags end the run, and the object named "intermediate" runs the branch
	/// for that level. The level branches exclude each other by lvl and are skipped once collided
	/// or game_over is set, or while paus is true.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		var lvl = PlayerPrefs.GetInt("levelConditions");
		print("Trigger entered");
		print("level playing is " + lvl);
		
		// Unlike OnCollisionEnter, this hazard branch checks neither level_completed nor
		// game_over, so it runs on each hazard trigger entered.
		if (other.gameObject.tag == "hurdle" || other.gameObject.tag == "rock" || other.gameObject.tag=="gameover") {
                print("Yes...No");

                    Debug.Log("gameover");
                    map.SetActive(false);
			
                    // A zero time and delay moves the timer and pause button to y 4 at once.
                    iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
			Debug.Log("hiding canvas");
			// The driving controls are hidden by setting their Image alpha to 0. The objects stay
			// active, which lets later GameObject.Find calls, which only return active objects,
			// locate them by name again.
			GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			
			// The game-over screen slides to y 0 over 0.5 s after a 0.5 s delay. iTween then calls
			// stuck on this object, which freezes time and audio with no ad on this path.
			iTween.MoveTo(GameObject.Find("game_over_screen_1"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "stuck", "oncompletetarget", gameObject));

			// A kinematic Rigidbody stops the car responding to physics. game_over makes the
			// intermediate branches below skip, both in this same call and later.
			car.GetComponent<Rigidbody>().isKinematic = true;
                    game_over = true;
                } 
            
 
		if (other.transform.name == "intermediate"
			&& lvl == 1
			&& !collided
			&& !game_over
			&& !paus)
		{
			print("level 1 collision occured");
			
			// Freezing the car and pausing audio hold the scene still for the cutscene. Update
			// lifts the audio pause when the cutscene ends.
			car.GetComponent<Rigidbody>().isKinematic = true;
			AudioListener.pause = true;
			
			// Each finishing branch parks "intermediate" at its local origin with zero rotation.
			// The first pass of levels 6 and 8 moves it to a second checkpoint instead.
			GameObject.Find("intermediate").transform.localPosition = new Vector3(0, 0, 0);
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 0, 0);
			
			var unlocked = PlayerPrefs.GetInt("Level");
			// Unlocks the next level only when the level being played is the highest unlocked one.
			// For example, with Level 3 and levelConditions 3, Level becomes 4; replaying level 1
			// with Level 3 changes nothing. The "< 8" test keeps this path from raising Level past
			// 8.
			if (unlocked == PlayerPrefs.GetInt("levelConditions") && unlocked < 8 && lvl == 1)
			{
				unlocked += 1;
				PlayerPrefs.SetInt("Level", unlocked);
				print("level updated to " + unlocked);
			}
			
			// Makes OnCollisionEnter ignore later hits while the cutscene and result screen run.
			level_completed = true;
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color= new Color(1f,1f,1f,0);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f,1f,1f,0);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f,1f,1f,0);
			map.SetActive(false);
			// Hands over to Update, which ends the anim cutscene after 3 s and shows the
			// level-complete screen.
			isAnimStarted = true;
			anim.SetActive(true);
			m_camera.SetActive(false);
			// Keeps every intermediate branch from running again in this run.
			collided = true;
		}

		if (other.transform.name == "intermediate"
			&& lvl == 2
			&& !collided
			&& !game_over
			&& !paus)
		{
			print("level 2 collision occured");
			
			car.GetComponent<Rigidbody>().isKinematic = true;
			AudioListener.pause = true;
			
			GameObject.Find("intermediate").transform.localPosition = new Vector3(0, 0, 0);
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 0, 0);
			
			var unlocked = PlayerPrefs.GetInt("Level");
			if (unlocked == PlayerPrefs.GetInt("levelConditions") && unlocked < 8 && lvl == 2)
			{
				unlocked += 1;
				PlayerPrefs.SetInt("Level", unlocked);
				print("level updated to " + unlocked);
			}
			
			level_completed = true;
			
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			map.SetActive(false);
			isAnimStarted = true;
			// Level 2 uses the same anim2 cutscene that level 6 plays for its finish.
			anim2.SetActive(true);
			m_camera.SetActive(false);
			collided = true;
		}

		if (other.transform.name == "intermediate"
			&& lvl == 3
			&& !collided
			&& !game_over
			&& !paus)
		{
			car.GetComponent<Rigidbody>().isKinematic = true;
			AudioListener.pause = true;
			
			GameObject.Find("intermediate").transform.localPosition = new Vector3(0, 0, 0);
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 0, 0);
			
			var unlocked = PlayerPrefs.GetInt("Level");
			if (unlocked == PlayerPrefs.GetInt("levelConditions") && unlocked < 8 && lvl == 3)
			{
				unlocked += 1;
				PlayerPrefs.SetInt("Level", unlocked);
				print("level updated to " + unlocked);
			}
			
			level_completed = true;
			
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color= new Color(1f,1f,1f,0);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f,1f,1f,0);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f,1f,1f,0);
			map.SetActive(false);
			isAnimStarted = true;
			anim3.SetActive(true);
			// The object named "Dog" is tweened in local space over 3 s, the same time Update
			// waits before ending the cutscene and snapping Dog back to local x -2.
			iTween.MoveTo(GameObject.Find("Dog"), iTween.Hash("x", -2.24f, "y", -6.83, "z", 0.28, "time", 3f, "delay", 0f, "isLocal", true, "easetype", iTween.EaseType.linear));
			level_c = true;
			m_camera.SetActive(false);
			collided = true;
		}

		if (other.transform.name == "intermediate"
			&& lvl == 4
			&& !collided
			&& !game_over
			&& !paus)
		{
			print("level 4 collision occured");
			
			car.GetComponent<Rigidbody>().isKinematic = true;
			AudioListener.pause = true;
			
			GameObject.Find("intermediate").transform.localPosition = new Vector3(0, 0, 0);
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 0, 0);
			
			var unlocked = PlayerPrefs.GetInt("Level");
			if (unlocked == PlayerPrefs.GetInt("levelConditions") && unlocked < 8 && lvl == 4)
			{
				unlocked += 1;
				PlayerPrefs.SetInt("Level", unlocked);
				print("level updated to " + unlocked);
			}
			
			level_completed = true;
			
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			// Level 4 swaps both bDog objects for dbDog during its cutscene. Update turns all
			// three off when it ends.
			bDog.SetActive(false);
			bDog2.SetActive(false);
			dbDog.SetActive(true);
			map.SetActive(false);
			isAnimStarted = true;
			anim4.SetActive(true);
			iTween.MoveTo(GameObject.Find("Dog"), iTween.Hash("x", -2.4f, "y", -13.04, "z", 0.07, "time", 3f, "delay", 0f, "isLocal", true, "easetype", iTween.EaseType.linear));
			level_c = true;
			m_camera.SetActive(false);
			collided = true;
		}

		// Level 5 does not finish here. It switches to the boat-shooting setup, and Update
		// finishes the level once shooted becomes true. collided and level_completed stay false at
		// this point.
		if (other.transform.name == "intermediate" && lvl == 5 && !collided && !game_over && !paus)
		{
			cliffsNearBoat.SetActive(false);
			gun.GetComponent<Gun>().Zooming = false;
			bMan.SetActive(false);
			// Only the pause button is moved away here. The timer stays until Update completes the
			// level.
			iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash(      
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
			
			// The car is placed at a fixed position facing 180 degrees, the same pose the level 7
			// branch uses.
			car.transform.position = new Vector3(301, -6.2f, -206);
			car.transform.rotation = Quaternion.Euler(0, 180, 0);

			car.GetComponent<Rigidbody>().isKinematic = true;
			shootBoat.SetActive(true);
			m_camera.SetActive(false);
			gunControle = true;
			arrow.SetActive(true);
			shooter.SetActive(true);
			
			GameObject.Find("intermediate").transform.localPosition = new Vector3(0, 0, 0);
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 0, 0);
			
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color= new Color(1f,1f,1f,0);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f,1f,1f,0);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f,1f,1f,0);
			map.SetActive(false);
		}

		if (other.transform.name == "intermediate"
			&& lvl == 6
			&& !collided
			&& !game_over
			&& !paus)
		{
			print("level 6 collision occured");
			// Level 6 needs two passes through "intermediate". Only Update changes int_count,
			// after the first-stage cutscene, so a single call runs at most one of these two
			// blocks.
			if (int_count == 1)
			{
				car.GetComponent<Rigidbody>().isKinematic = true;
				AudioListener.pause = true;
				
				GameObject.Find("intermediate").transform.localPosition = new Vector3(0, 0, 0);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 0, 0);
				
				var unlocked = PlayerPrefs.GetInt("Level");
				if (unlocked == PlayerPrefs.GetInt("levelConditions") && unlocked < 8 && lvl == 6)
				{
					unlocked += 1;
					PlayerPrefs.SetInt("Level", unlocked);
					print("level updated to " + unlocked);
				}
				
				level_completed = true;
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				map.SetActive(false);
				isAnimStarted = true;
				anim2.SetActive(true);
				m_camera.SetActive(false);
				collided = true;
			}

			// First pass: the trigger moves to the second checkpoint and the anim cutscene plays
			// under isAnim2started. After 3 s, Update re-enables the map, camera, controls and
			// physics and raises int_count to 1, so the next pass takes the block above.
			if (int_count == 0)
			{
				Debug.Log("level 6 first collision");
				GameObject.Find("intermediate").transform.localPosition = new Vector3(812.7f, -3.6f, 714.5f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 90, 0);
				car.GetComponent<Rigidbody>().isKinematic = true;
				AudioListener.pause = true;
				map.SetActive(false);
				isAnim2started = true;
				anim.SetActive(true);
				m_camera.SetActive(false);
			}
		}

		// Two-boat form of the level 5 setup. Update finishes it only when both shooted and
		// shooted2 are true.
		if (other.transform.name == "intermediate" && lvl == 7 && !collided && !game_over && !paus)
		{
			print("level 7 collision occured");
			cliffsNearBoat.SetActive(false);
			gun.GetComponent<Gun>().Zooming = false;
			bMan.SetActive(false);
			iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash(
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
			
			
			
			car.transform.position = new Vector3(301, -6.2f, -206);
			car.transform.rotation = Quaternion.Euler(0, 180, 0);
			car.GetComponent<Rigidbody>().isKinematic = true;
			shootBoat.SetActive(true);
			shootBoat2.SetActive(true);
			gunControle = true;
			m_camera.SetActive(false);
			arrow.SetActive(true);
			arrow2.SetActive(true);
			
			GameObject.Find("intermediate").transform.localPosition = new Vector3(0, 0, 0);
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 0, 0);
			shooter.SetActive(true);
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			map.SetActive(false);
		}
		
		if (other.transform.name == "intermediate" && lvl == 8 && !collided && !game_over && !paus)
		{
			print("level 8 collision occured");
			// Follows the two-pass pattern of level 6, with anim3 for the first stage and anim4
			// for the finish. Update shows the game-complete screen for this finish instead of the
			// level-complete one.
			if (int_count == 1)
			{
				car.GetComponent<Rigidbody>().isKinematic = true;
				AudioListener.pause = true;
				GameObject.Find("intermediate").transform.localPosition = new Vector3(0, 0, 0);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 0, 0);
				var unlocked = PlayerPrefs.GetInt("Level");
				// With lvl fixed at 8, unlocked can match only when it is 8, which fails
				// unlocked < 8, so finishing level 8 never changes "Level".
				if (unlocked == PlayerPrefs.GetInt("levelConditions") && unlocked < 8 && lvl == 8)
				{
					unlocked += 1;
					PlayerPrefs.SetInt("Level", unlocked);
					print("level updated to " + unlocked);
				}
				
				level_completed = true;
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				map.SetActive(false);
				isAnimStarted = true;
				anim4.SetActive(true);
				m_camera.SetActive(false);
				collided = true;
				iTween.MoveTo(GameObject.Find("Dog"), iTween.Hash("x", -2.4f, "y", -13.04, "z", 0.07, "time", 3f, "delay", 0f, "isLocal", true, "easetype", iTween.EaseType.linear));
			}

			if (int_count == 0)
			{
				// First pass: "intermediate" moves to the second checkpoint, and the Dog tween
				// matches the one in the level 3 cutscene.
				GameObject.Find("intermediate").transform.localPosition = new Vector3(694.8f, -3.6f, -24.1f);
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0, 90, 0);
				car.GetComponent<Rigidbody>().isKinematic = true;
				AudioListener.pause = true;
				map.SetActive(false);
				isAnim2started = true;
				anim3.SetActive(true);
				m_camera.SetActive(false);
				iTween.MoveTo(GameObject.Find("Dog"), iTween.Hash("x", -2.24f, "y", -6.83, "z", 0.28, "time", 3f, "delay", 0f, "isLocal", true, "easetype", iTween.EaseType.linear));
			}
		}
    }

	/// <summary>
	/// iTween calls this by name when a result screen finishes sliding in. It shows a Chartboost
	/// ad, then calls stuck 0.1 s later to freeze the game behind the screen.
	/// </summary>
	void chartAdd() { TsAdsManager.ShowChartboost(); Invoke("stuck", 0.1f); }

	/// <summary>
	/// Same pattern as chartAdd with a Unity ad. Only the collision game-over path uses it.
	/// </summary>
	void unityAdd() { TsAdsManager.ShowUnityAd(); Invoke("stuck", 0.1f); }
		
	/// <summary>
	/// Freezes the game by setting Time.timeScale to 0 and pausing audio. Start is where both are
	/// restored.
	/// </summary>
	void stuck(){
		print("IN Stuck");
		Time.timeScale = 0;
		AudioListener.pause = true;
	}

	/// <summary>
	/// Polls the flags set by the contact handlers and the shooting setup. The shooting checks run
	/// first. Then each timed phase adds Time.deltaTime to its own timer and, once the timer passes
	/// its limit, undoes what its starting branch switched off. It then either shows a result
	/// screen or gives control back to the driver.
	/// </summary>
	void Update()
	{
		// Level 5 finishes on a single shooted. The else stops one frame from running both
		// completion blocks.
		if (shooted && PlayerPrefs.GetInt("levelConditions") == 5)
		{
			AudioListener.pause = true;
			var unlocked = PlayerPrefs.GetInt("Level");
			if (unlocked == PlayerPrefs.GetInt("levelConditions") && unlocked < 8)
			{
				unlocked += 1;
				PlayerPrefs.SetInt("Level", unlocked);
				print("level updated to " + unlocked);
			}
			
			shooted = false;
			level_completed = true;
			shooter.SetActive(false);
			map.SetActive(false);
			iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
			// The level-complete screen slides in over 1 s after a 1.5 s delay, then chartAdd
			// shows an ad and freezes the game.
			iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 1f, "delay", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
		}
	else		if (shooted && shooted2)
		{
			AudioListener.pause = true;
			var unlocked = PlayerPrefs.GetInt("Level");
			if (unlocked == PlayerPrefs.GetInt("levelConditions") && unlocked < 8)
			{
				unlocked += 1;
				PlayerPrefs.SetInt("Level", unlocked);
				print("level updated to " + unlocked);
			}
			
			shooted = false;
			shooted2 = false;
			level_completed = true;
			shooter.SetActive(false);
			map.SetActive(false);
			iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 1f, "delay", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
		}
		
		if (isAnimStarted)
		{
			// t equals 0 only on the phase's first frame, so the controls are hidden once per
			// phase.
			if (t == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			}

			t += Time.deltaTime;

			// Levels 4 and 8 end with the anim4 cutscene. After 3 s, the dogs and dbDog turn off
			// and the camera and audio come back. Level 8 then gets the game-complete screen and
			// level 4 the level-complete screen.
			if (PlayerPrefs.GetInt("levelConditions") == 4 || PlayerPrefs.GetInt("levelConditions") == 8)
			{
				if (t > 3)
				{
			
		 			iTween.MoveTo(GameObject.Find("Dog"), iTween.Hash("x", -2.21f, "time", 0f, "delay", 0f, "isLocal",true, "easetype", iTween.EaseType.linear));
					    bDog.SetActive(false);
					    bDog2.SetActive(false);
					    anim4.SetActive(false);
						dbDog.SetActive(false);
					    m_camera.SetActive(true);
					    AudioListener.pause = false;
					    t = 0;
					    isAnimStarted = false;
					    climbed = false;
					    var lv = PlayerPrefs.GetInt("levelConditions");
					    if (lv == 8)
					    {
						    iTween.MoveTo(GameObject.Find("timer"), iTween.Hash(      
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
						    iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash(      
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
						    iTween.MoveTo(GameObject.Find("game_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
					    }
					    else
					    {
						    iTween.MoveTo(GameObject.Find("timer"), iTween.Hash(      
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
						    iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash(      
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
						    iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
					    }
				}
			}

			// Levels 2 and 6 end with anim2. prison is turned off here, whereas the level 1 ending
			// turns it on.
			if (PlayerPrefs.GetInt("levelConditions") == 2 || PlayerPrefs.GetInt("levelConditions") == 6)
			{
				if (t > 3)
				{
					prison.SetActive(false);
					anim2.SetActive(false);
					m_camera.SetActive(true);
					AudioListener.pause = false;
					t = 0;
					isAnimStarted = false;
					climbed = false;
					iTween.MoveTo(GameObject.Find("timer"), iTween.Hash(      
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash(      
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
				}
			}

			// This if and the level 1 else-if form one chain apart from the two ifs above. Because
			// the tested levelConditions values all differ, at most one of the four blocks acts
			// per frame.
			if (PlayerPrefs.GetInt("levelConditions") == 3)
			{
				if (t > 3)
				{
			 		iTween.MoveTo(GameObject.Find("Dog"), iTween.Hash("x", -2, "time", 0f, "delay", 0f, "isLocal",true, "easetype", iTween.EaseType.linear));
					bDog.SetActive(true);
					bDog2.SetActive(true);
					anim3.SetActive(false);
					m_camera.SetActive(true);
					AudioListener.pause = false;
					t = 0;
					isAnimStarted = false;
					climbed = false;
					iTween.MoveTo(GameObject.Find("timer"), iTween.Hash(      
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash(      
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
				}
			}
			
			else if (PlayerPrefs.GetInt("levelConditions") == 1)
			{
				if (t > 3)
				{
					prison.SetActive(true);
					anim.SetActive(false);
					m_camera.SetActive(true);
					AudioListener.pause = false;
					t = 0;
					isAnimStarted = false;
					climbed = false;
					iTween.MoveTo(GameObject.Find("timer"), iTween.Hash(      
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash(      
			"y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
				}
			}
		}
		
		if (isAnim2started)
		{
			// First-stage phase of levels 6 and 8. It returns the player to driving instead of
			// showing a screen.
			if (t2 == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			}
			
			t2 += Time.deltaTime;
			// After 3 s the player drives again: map, camera, controls and a non-kinematic
			// Rigidbody are restored. int_count moves to 1, so the next pass through
			// "intermediate" finishes the level.
			if (t2 > 3 && PlayerPrefs.GetInt("levelConditions") == 6)
			{
				prison.SetActive(true);
				anim.SetActive(false);
				map.SetActive(true);
				m_camera.SetActive(true);
				AudioListener.pause = false;
				t2 = 0;
				isAnim2started = false;
				climbed = false;
				five = false;
				int_count += 1;
			
				
				Debug.Log("showing canvas");
				GameObject.Find("Gas").GetComponent<Image>().color= new Color(1f,1f,1f,1);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f,1f,1f,1);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f,1f,1f,1);
				car.GetComponent<Rigidbody>().isKinematic = false;
			}
			else if(t2>3 && PlayerPrefs.GetInt("levelConditions")==8)
			{
				// Level 8 first-stage end: Dog snaps back to local x -2 and bDog2 is re-enabled
				// before driving resumes.
				iTween.MoveTo(GameObject.Find("Dog"), iTween.Hash("x", -2, "time", 0f, "delay", 0f, "isLocal",true, "easetype", iTween.EaseType.linear));
					bDog2.SetActive(true);
					anim3.SetActive(false);
				firstt = false;
				map.SetActive(true);
				m_camera.SetActive(true);
				AudioListener.pause = false;
				t2 = 0;
				isAnim2started = false;
				climbed = false;
			int_count += 1;
				
				Debug.Log("showing canvas");
				GameObject.Find("Gas").GetComponent<Image>().color= new Color(1f,1f,1f,1);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f,1f,1f,1);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f,1f,1f,1);
				car.GetComponent<Rigidbody>().isKinematic = false;
			}
		}
		
		// Prisoner sequence timed by t3. GameObject.Find only returns active objects, so all four
		// Prison objects must be active on the first frame. climbed makes the later Find("Prison")
		// run once, before that object is deactivated.
		if (isAnim3started)
		{
			if (t3 == 0)
			{
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				Debug.Log("moving character");
				GameObject.Find("Prison3").SetActive(false);
				GameObject.Find("Prison4").SetActive(false);
				GameObject.Find("Prison2").SetActive(false);
				GameObject.Find("Prison").transform.localPosition = new Vector3(341.03f, -11.54f, -154.83f);
				GameObject.Find("Prison").transform.rotation = Quaternion.Euler(0, -180, 0);
				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("z", -160.62f, "time", 3f, "islocal", true, "delay", 0f, "easetype", iTween.EaseType.linear));
			}
			
			t3 += Time.deltaTime;
			// At 2 s, one second before its 3 s tween would end, "Prison" is deactivated.
			if (t3 > 2 && !climbed)
			{
				GameObject.Find("Prison").SetActive(false);
				climbed = true;
				Debug.Log("hide prisoner");
			}
			
			// At 4 s the phase ends. Only level 5 then slides in the level-complete screen.
			if (t3 > 4)
			{
				anim.SetActive(false);
				m_camera.SetActive(true);
				

				t3 = 0;
				isAnim3started = false;
				climbed = false;
				int lv = PlayerPrefs.GetInt("levelConditions");
				if (lv == 5)
				{
				iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "chartAdd", "oncompletetarget", gameObject));
				}
			}
		}
	}

	/// <summary>
	/// Entry point for the fade: fadeOut raises fadeImg's alpha, then fadeIn lowers it and signals
	/// the GameManager.
	/// </summary>
	public void start_fading()
	{
		StartCoroutine(fadeOut());
	}

	/// <summary>
	/// Each call waits 0.07 s, adds 0.1 to tranparancy, applies it as the image alpha, and then
	/// starts a fresh coroutine for the next step instead of looping. Starting from 0, this takes
	/// about ten steps. Once alpha reaches 1, it waits 0.3 s and starts fadeIn. WaitForSeconds runs
	/// on scaled time, so no step advances while Time.timeScale is 0.
	/// </summary>
	public IEnumerator fadeOut()
	{
		fadeImg.SetActive(true);
		yield return new WaitForSeconds(0.07f);
		Color colr = fadeImg.GetComponent<Image>().color;
		tranparancy = tranparancy + 0.1f;
		colr.a = tranparancy;
		fadeImg.GetComponent<Image>().color = colr;
		if (fadeImg.GetComponent<Image>().color.a < 1)
		{
			print("pelsara");
			StartCoroutine(fadeOut());
		}
		else
		{
			print("pelsara4");
			yield return new WaitForSeconds(0.3f);
			StartCoroutine(fadeIn());
		}
	}
	/// <summary>
	/// Mirrors fadeOut with 0.15 s steps of 0.1 down from tranparancy1. When alpha reaches 0 or
	/// below, it sets GameManager.Instance.FadeProcess, resets both alpha counters to 0 and 1,
	/// clears the colour and hides fadeImg, so start_fading can run again.
	/// </summary>
	IEnumerator fadeIn()
	{

		yield return new WaitForSeconds(0.15f);
		Color colr = fadeImg.GetComponent<Image>().color;
		tranparancy1 = tranparancy1 - 0.1f;
		colr.a = tranparancy1;
		fadeImg.GetComponent<Image>().color = colr;
		if (fadeImg.GetComponent<Image>().color.a > 0)
		{
			StartCoroutine(fadeIn());
		}
		else
		{
                GameManager.Instance.FadeProcess = true;
			tranparancy = 0;
			tranparancy1 = 1f;
			fadeImg.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
			print("pelsara2");
			fadeImg.SetActive(false);
			
				
				print("pelsara1");
		}
	}

	/// <summary>
	/// Physical hits end the run only while the level is unfinished and the run not yet over. This
	/// path shows a Unity ad after the game-over screen instead of the Chartboost one.
	/// </summary>
	void OnCollisionEnter(Collision c)
	{
		if (!level_completed && !game_over)
		{
			// Hits with objects tagged TrafficCar, b1 or b2 end the run here, along with the
			// gameover tag that the trigger path also handles.
			if (c.gameObject.tag == "gameover"|| c.gameObject.tag == "TrafficCar" || c.gameObject.tag == "b1" || c.gameObject.tag == "b2")
			{
				Debug.Log("gameover");
				map.SetActive(false);

				iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0f, "delay", 0f, "easetype", iTween.EaseType.linear));
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Brake").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				GameObject.Find("Steering Wheel").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
				iTween.MoveTo(GameObject.Find("game_over_screen_1"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "unityAdd", "oncompletetarget", gameObject));
                    
				
				// Setting game_over makes later collisions and the trigger's level branches skip.
				car.GetComponent<Rigidbody>().isKinematic = true;
				game_over = true;
			}
		}
	}
}
