// The host, in the part of Unity's player: it builds the scene that the game's scene file would
// hold, with the inspector's values set in code, wakes it, and turns each typed command into the
// user's input followed by a frame.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

bool debug = args.Contains("--debug");

// Every object is built before Engine.Load, and AddComponent wakes scripts only once the scene is
// loaded, so each field set from here on is in place before any Awake runs.
SoundsManager sounds = Add<SoundsManager>("SoundsManager");
sounds.numberOfAudioSources = 4;
// Blank placeholder clips: silent, of no length.
sounds.InGameBGMusic = Enum.GetValues<SoundsManager.BGSoundEnum>().Select(id => new SoundsManager.BGSound { soundID = id, soundClip = new AudioClip(id.ToString(), 0) }).ToList();
// The menu music reuses the first in-game clip instead of a clip of its own.
sounds.MenuBGMusic = sounds.InGameBGMusic[0];
sounds.inGameSFX = Enum.GetValues<SoundsManager.SoundsEnum>().Select(id => new SoundsManager.InGameSound { soundID = id, soundClip = new AudioClip(id.ToString(), 0) }).ToList();
// With --clear-data on the command line, the flag is set before GameDataManager wakes.
Add<GameDataManager>("GameDataManager").clearAllData = args.Contains("--clear-data");
Add<LevelsManager>("LevelsManager").LevelsXML = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Levels.xml")));
PlayerScript player = Add<PlayerScript>("Player", true, 8);
player.Bullet = Add<FiredBulletScript>("Bullet", true, 8).gameObject;
// The bullet starts hidden, because PlayerScript fires only while Bullet.activeSelf is false.
player.Bullet.SetActive(false);
SpawnerScript spawner = Add<SpawnerScript>("Spawner");
// The tag "Enemy" is the one DeathScript and FiredBulletScript compare against. Instantiate copies
// activeSelf, so clones of this hidden template start hidden too.
spawner.EnemyPrefab = Add<Collider2D>("Enemy", false, 0, "Enemy").gameObject;
spawner.EnemyPrefab.SetActive(false);
// The "Wall" tag is what makes FiredBulletScript end a shot, or bounce a helper bullet.
Add<Collider2D>("Wall", false, 0, "Wall");
Add<DeathScript>("DeathLine", true);
Add<BioHazardPU>("BioHazard", true).movingSpeed = 1;
Add<ShieldPU>("Shield", true).movingSpeed = 1;
ParticleSystem hitEnemy = Add<ParticleSystem>("HitEnemyParticles"), hitWall = Add<ParticleSystem>("HitWallParticles");
// FiredBulletScript destroys each wall-hit particle clone after this duration, so the clone lasts
// 1 second of scaled time.
hitEnemy.duration = hitWall.duration = 1;
GameManager game = Add<GameManager>("GameManager");
game.HitEnemyParticles = hitEnemy;
game.HitWallParticles = hitWall;
Add<PowerupManager>("PowerupManager");
Add<ReviveHandler>("ReviveHandler");
Add<GameServicesManager>("GameServicesManager");
Add<InputManager>("InputManager");
Add<Gesture>("Gesture");
Add<RunTimeInputDisplay>("RunTimeInputDisplay").showGUI = debug;
MainMenu main = Add<MainMenu>("MainMenu");
main.SoundToggle = Add<Toggle>("SoundToggle");
main.MusicToggle = Add<Toggle>("MusicToggle");
Add<HelpMenu>("HelpMenu");
HUDMenu hud = Add<HUDMenu>("HUDMenu");
hud.scoreText = Add<Text>("ScoreText");
hud.comboText = Add<Text>("ComboText");
hud.levelText = Add<Text>("LevelText");
// A bare object with no components, used only to be shown or hidden.
hud.ComboPanel = new GameObject("ComboPanel");
hud.ComboPanel.SetActive(false);
Add<ModeSelectionMenu>("ModeSelectionMenu");
FinishMenu finish = Add<FinishMenu>("FinishMenu");
finish.ScoreText = Add<Text>("FinishScoreText");
finish.BestScoreText = Add<Text>("BestScoreText");
finish.SoundToggle = Add<Toggle>("FinishSoundToggle");
finish.MusicToggle = Add<Toggle>("FinishMusicToggle");
finish.RateupPopup = new GameObject("RateusPopup");
finish.RateupPopup.SetActive(false);
Add<MenuManager>("MenuManager").ShowDebugGUI = debug;

// One frame right after waking runs every Start and prints the first GUI block before any command
// is read.
Engine.Load();
Engine.Frame();
string line;
// Reading stops at the end of input or after Application.Quit sets Engine.quit.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	Console.WriteLine("> " + line);
	try
	{
		// A command that changes nothing, or that throws (for example, one missing an argument,
		// which gives IndexOutOfRangeException), does not advance a frame.
		if (Apply(words, line))
			Engine.Frame();
	}
	catch (Exception e)
	{
		Engine.Report(e);
	}
}

// Applies a command; false when it changes nothing.
static bool Apply(string[] words, string line)
{
	switch (words[0])
	{
		case "send":
			GameObject target = Find(words[1]);
			if (target == null)
				return false;
			// The optional argument "true" or "false" becomes a bool, and any other text stays a
			// string. So "send HUDMenu X 5" passes the string "5", and with no fourth word the
			// argument is null.
			target.SendMessage(words[2], words.Length < 4 ? null : words[3] == "true" ? true : words[3] == "false" ? false : words[3]);
			return true;
		case "key":
			// Enum.Parse throws for a name that is not a KeyCode member; the loop reports the
			// exception.
			Engine.Press(Enum.Parse<KeyCode>(words[1]));
			return true;
		case "touch":
			Vector2 start = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
			// The Began touch gets its own frame. The Ended touch is read in the frame the loop
			// runs after this returns true. For example, "touch 0 0 100 0" ends 100 units away,
			// which is at least Gesture's minSwipeLength of 50, so it counts as a swipe.
			Engine.Touch(TouchPhase.Began, start);
			Engine.Frame();
			Engine.Touch(TouchPhase.Ended, words.Length < 5 ? start : new Vector2(float.Parse(words[3]), float.Parse(words[4])));
			return true;
		case "gui":
			// The label is the rest of the line after "gui ", spaces included, and Click matches
			// it against the buttons drawn in the last frame.
			if (Engine.Click(line.Trim().Substring(4)))
			{
				// The click frame, then one that draws its result.
				Engine.Frame();
				return true;
			}
			Console.WriteLine("no button " + line.Trim().Substring(4));
			return false;
		case "hit":
			GameObject a = Find(words[1]), b = Find(words[2]);
			if (a == null || b == null)
				return false;
			// Both objects get OnTriggerEnter2D, each with the other's collider, the way a physics
			// contact would deliver it. DontRequireReceiver lets an object with no handler, such
			// as a wall, stay silent.
			a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
			b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
			return true;
		case "yes":
		case "no":
			// Answer clears the open dialog before its OnComplete runs, so a second yes or no
			// finds nothing open.
			if (MobileNativeDialog.Answer(words[0] == "yes" ? MNDialogResult.YES : MNDialogResult.NO))
				return true;
			Console.WriteLine("no dialog is open");
			return false;
		case "wait":
			// Counting from 1 gives seconds*60-1 frames here; the frame after true is returned
			// brings the total to seconds*60. For example, "wait 1" is 59 frames plus 1, which is
			// 60 frames, or 1 second.
			for (int frame = 1; frame < float.Parse(words[1]) * 60; frame++)
				Engine.Frame();
			return true;
	}
	Console.WriteLine("unknown command " + words[0]);
	return false;
}

static GameObject Find(string name)
{
	// Only active objects are found, so a hidden object such as the enemy template is reported as
	// missing.
	GameObject found = GameObject.Find(name);
	if (found == null)
		Console.WriteLine("no active object named " + name);
	return found;
}

// Each call makes a new object in the scene. The Collider2D, when asked for, is added ahead of T,
// so T's GetComponent can see it.
static T Add<T>(string name, bool collider = false, int layer = 0, string tag = "Untagged") where T : Component
{
	GameObject gameObject = new GameObject(name) { layer = layer, tag = tag };
	if (collider)
		gameObject.AddComponent<Collider2D>();
	return gameObject.AddComponent<T>();
}
