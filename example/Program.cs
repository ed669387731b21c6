// The start: does the host's part for the play scene. It builds "playscreen" in code as its scene
// file would hold it, drives the engine stand-in's frames and reads the player's input as typed
// commands, one a line, until standard input ends.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Engine.LoadPendingScene calls loadScene for every scene load. Setting it in the static
	/// constructor installs the hook on the first use of Host, so tests that call Execute without
	/// Main still reach BuildPlayScreen.
	/// </summary>
	static Host() { Engine.loadScene = Load; }

	static void Main()
	{
		Console.WriteLine("Commands: level N, prefs KEY VALUE, press OBJECT METHOD, trigger OBJECT OTHER, collide OBJECT OTHER, wait SECONDS, show [OBJECT]");
		string line;
		// ReadLine gives null only when standard input ends, which ends the program; a blank line
		// is passed on and Execute ignores it.
		while ((line = Console.ReadLine()) != null)
			Execute(line);
	}

	/// <summary>Runs one typed command; a wrong one is answered with a line.</summary>
	public static void Execute(string line)
	{
		// A null separator splits on any whitespace and RemoveEmptyEntries drops the gaps, so "
		// wait   1.5 " gives two words and a blank line gives none.
		string[] word = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
			return;
		// int.Parse and float.Parse throw FormatException for a word that is not a number, and
		// Active and Show throw ArgumentException for an unknown name; each is turned into a line
		// below.
		try
		{
			// Branches match on the first word and the word count. Wait runs seconds × 60 frames
			// of 1/60 s each, rounded, so 1.5 gives 90 frames and 0.001 gives none. Show takes the
			// rest of the line as the name, so names with spaces such as Main Camera still work.
			if (word[0] == "level" && word.Length == 2)
			{
				// LoadLevel only records the scene; the call to LoadPendingScene below builds it
				// after levelConditions already holds the number.
				PlayerPrefs.SetInt("levelConditions", int.Parse(word[1]));
				Application.LoadLevel("playscreen");
			}
			else if (word[0] == "prefs" && word.Length == 3)
				PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
			else if (word[0] == "press" && word.Length == 3)
				Active(word[1]).SendMessage(word[2]);
			else if (word[0] == "trigger" && word.Length == 3)
				Active(word[1]).SendMessage("OnTriggerEnter", Active(word[2]).GetComponent<Collider>());
			else if (word[0] == "collide" && word.Length == 3)
				Active(word[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = Active(word[2]) });
			else if (word[0] == "wait" && word.Length == 2)
				for (int frames = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) * 60); frames > 0; frames--)
					Engine.Frame(1f / 60);
			else if (word[0] == "show")
				Show(line.Trim().Substring(4).Trim());
			else
				Console.WriteLine("Unknown command: " + line.Trim());
			// A scene asked for during the command, for example by a pressed button calling
			// LoadLevel, loads now instead of at the end of the next frame; with none pending,
			// nothing happens.
			Engine.LoadPendingScene();
		}
		catch (FormatException)
		{
			Console.WriteLine("Not a number: " + line.Trim());
		}
		catch (ArgumentException e)
		{
			// The message is the one from Active or Show, naming the missing object.
			Console.WriteLine(e.Message);
		}
	}

	static GameObject Active(string name)
	{
		// GameObject.Find sees only objects active in the hierarchy, so an inactive object, or one
		// under an inactive parent, cannot be pressed, triggered or collided with.
		GameObject found = GameObject.Find(name);
		if (found == null)
			throw new ArgumentException("No active object named " + name);
		return found;
	}

	static void Show(string name)
	{
		if (name == "")
		{
			// With no name, prints the global state; a PlayerPrefs key never set reads 0.
			Console.WriteLine("timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + ", audio paused " + AudioListener.pause
				+ ", Level " + PlayerPrefs.GetInt("Level") + ", levelConditions " + PlayerPrefs.GetInt("levelConditions"));
			return;
		}
		// Searches all objects, inactive ones too, unlike Active; with duplicate names such as the
		// two Dog children, the first one made wins.
		GameObject shown = Engine.objects.Find(o => o.name == name);
		if (shown == null)
			throw new ArgumentException("No object named " + name);
		Image image = shown.GetComponent<Image>();
		tk2dTextMesh text = shown.GetComponent<tk2dTextMesh>();
		// Colour and text are added only when the object has an Image or a tk2dTextMesh.
		Console.WriteLine(name + (shown.activeInHierarchy ? ": active" : ": inactive") + ", position " + shown.transform.position
			+ ", rotation " + shown.transform.rotation + (image != null ? ", colour " + image.color : "") + (text != null ? ", text " + text.text : ""));
	}

	static void Load(string scene)
	{
		// LoadPendingScene has already cleared the objects, scripts and tasks, so any other scene
		// name leaves the scene empty.
		if (scene == "playscreen")
			BuildPlayScreen();
		else
			Console.WriteLine("Scene " + scene + " belongs to the larger game and is not in this project: the scene stays empty. Type level N to play.");
	}

	/// <summary>Every object gets a collider, so that any of them can enter a trigger.</summary>
	static GameObject Make(string name, string tag = "Untagged", float y = 0)
	{
		// The constructor adds the object to Engine.objects, so creation order is also the search
		// order of Find.
		GameObject made = new GameObject(name);
		made.tag = tag;
		made.transform.position = new Vector3(0, y, 0);
		made.AddComponent<Collider>();
		return made;
	}

	static GameObject Under(GameObject parent, GameObject child)
	{
		// The parent setter keeps the child's world position and rotation. Returning the parent
		// lets the caller store the holder, while the child is reached only by name. Deactivating
		// the parent hides the child through activeInHierarchy.
		child.transform.parent = parent.transform;
		return parent;
	}

	static GameObject Boat(string name, string tag, float z)
	{
		GameObject boat = Make(name, tag);
		boat.transform.position = new Vector3(300, -6.2f, z);
		// The boat shuttles between x 340 and x 300 at the default speed of 5, so each 40-unit leg
		// takes 8 scaled seconds; it stands still while timeScale is 0 because deltaTime is
		// scaled.
		boat.AddComponent<SWS.splineMove>().waypoints = new[] { new Vector3(340, -6.2f, z), new Vector3(300, -6.2f, z) };
		return boat;
	}

	/// <summary>The play scene, with its scripts added in the order their Start runs.</summary>
	static void BuildPlayScreen()
	{
		GameObject bus = Make("police_bus");
		// AddComponent appends to Engine.scripts, so CollisionScript, tk2dcam and play start
		// first, in that order, on the first frame after the load.
		CollisionScript collision = bus.AddComponent<CollisionScript>();
		bus.AddComponent<Rigidbody>();
		tk2dcam camera = Make("tk2dCamera").AddComponent<tk2dcam>();
		play level = Make("timer").AddComponent<play>();

		GameObject map = Make("map"), bDog = Make("bDog"), bDog2 = Make("bDog2"), prison = Make("prison"), destIcon = Make("destIcon");
		GameObject shootBoat = Boat("shootBoat", "b1", -230), shootBoat2 = Boat("shootBoat2", "b2", -250);
		// One bus and one map object are shared by all three scripts that take them.
		collision.car = level.car = camera.car = bus;
		collision.map = level.map = camera.map = map;
		collision.bDog = level.bDog = bDog;
		collision.bDog2 = level.bDog2 = bDog2;
		collision.prison = level.prison = prison;
		collision.destIcon = level.destIcon = destIcon;
		collision.shootBoat = level.shootBoat = shootBoat;
		collision.shootBoat2 = level.shootBoat2 = shootBoat2;
		collision.shooter = Make("shooter");
		collision.bMan = Make("bMan");
		collision.gun = Make("gun");
		collision.gun.AddComponent<Gun>();
		collision.dbDog = Make("dbDog");
		collision.arrow = Make("arrow");
		collision.arrow2 = Make("arrow2");
		collision.fadeImg = Make("fadeImg");
		// The fade image starts white, fully transparent and inactive.
		collision.fadeImg.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0);
		collision.fadeImg.SetActive(false);
		collision.anim = Make("anim");
		collision.anim2 = Make("anim2");
		collision.anim3 = Under(Make("anim3"), Make("Dog"));
		collision.anim4 = Under(Make("anim4"), Make("Dog"));
		collision.m_camera = Make("Main Camera");
		collision.cliffsNearBoat = Make("cliffsNearBoat");
		level.pPoint = Make("intermediate");
		for (int i = 0; i < 8; i++)
			level.levels_hurdles[i] = Under(Make("hurdles_level_" + (i + 1)), Make("hurdle_" + (i + 1), "hurdle"));
		// These tagged objects carry no script; they exist to be passed as the other object of
		// trigger and collide.
		Make("rock", "rock");
		Make("gameover", "gameover");
		Make("traffic_car", "TrafficCar");
		Make("bullet");
		foreach (GameObject boat in new[] { shootBoat, shootBoat2 })
		{
			// Each boat gets its own onHit, and every one of them knows both boats.
			onHit hit = boat.AddComponent<onHit>();
			hit.shootBoat = shootBoat;
			hit.shootBoat2 = shootBoat2;
		}
		setRotation boats = Make("boats").AddComponent<setRotation>();
		boats.b1 = shootBoat;
		boats.b2 = shootBoat2;

		Make("Timer").AddComponent<tk2dTextMesh>();
		Make("pause_button");
		foreach (string control in new[] { "Gas", "Brake", "Steering Wheel" })
			Make(control).AddComponent<Image>();
		foreach (string screen in new[] { "game_over_screen", "game_over_screen_1", "pause_screen", "level_complete_screen", "game_complete_screen" })
			Make(screen, y: 10);
		Make("level_task_screen");
		for (int i = 2; i <= 8; i++)
			Make("level_task_screen_" + i);
	}
}
