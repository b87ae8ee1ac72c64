// The game's two scenes, built in code as the Unity editor would lay them out, with the fields a scene sets.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Act = UnityStandardAssets.Utility.TimedObjectActivator.Action;

/// <summary>
/// Builders run inside Engine's scene load after the old objects are cleared; each GameObject made
/// registers itself with Engine, and Awake is held until the builder returns, so scripts wake with
/// every field below already set.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These are the names that the scene command and LoadScene accept.
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("GamePlay", GamePlay);
    }

    /// <summary>
    /// Coordinates are world positions, not offsets from the parent: Spot0 at (0, 0, 20) stays
    /// there under Finish0 at the origin. Making an object inactive also leaves its children
    /// inactive in the hierarchy.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        made.transform.SetParent(parent?.transform);
        if (!active) made.SetActive(false);
        return made;
    }

    /// <summary>
    /// Each call makes its own top-level object named like the component; enabled false switches
    /// the component off while the object stays active.
    /// </summary>
    private static T Make<T>(string name, bool enabled = true) where T : Behaviour, new()
    {
        var made = Make(name).AddComponent<T>();
        made.enabled = enabled;
        return made;
    }

    // A private [SerializeField] field, set as the scene file would.
    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    private static TimedObjectActivator.Entry Entry(GameObject target, Act action, float delay) =>
        new TimedObjectActivator.Entry { target = target, action = action, delay = delay };

    private static void MainMenu()
    {
        var buttonSound = Make<AudioSource>("ButtonSound");
        var music = Make<AudioSource>("MenuMusic");
        Make("Menu").AddComponent<MainMenuScript>().buttonSound = buttonSound;
        var intro = Make("Intro");
        Make("Title", intro);
        Make("StartButton", intro);
        var pieces = Make("Pieces", intro);
        for (int i = 0; i < 3; i++) Make("Piece" + i, pieces, false);
        var animation = intro.AddComponent<AnimationScript>();
        animation.levelSelector = Make("LevelSelector", null, false);
        animation.mainMenuSound = music;
        animation.buttonSound = buttonSound;
        var camera = Make("MenuCamera", null, true, 0, 1, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>().Camera = camera;
        // Banner starts inactive and Hint and Splash start active, so each action changes its
        // target's state; the reload entry has no target.
        Make("Timer").AddComponent<TimedObjectActivator>().entries.entries = new[]
        {
            Entry(Make("Banner", null, false), Act.Activate, 2),
            Entry(Make("Hint"), Act.Deactivate, 4),
            Entry(Make("Splash"), Act.Destroy, 6),
            Entry(null, Act.ReloadLevel, 30),
        };
        var smoke = Make("Smoke");
        // Trail gives the destructor's m_DetachChildren setting a child to act on.
        Make("Trail", smoke);
        var destructor = smoke.AddComponent<TimedObjectDestructor>();
        Set(destructor, "m_TimeOut", 3f);
        Set(destructor, "m_DetachChildren", true);
    }

    /// <summary>
    /// Three inactive children named name0 to name2, at the origin and in index order.
    /// </summary>
    private static GameObject[] Bodies(GameObject car, string name) =>
        Enumerable.Range(0, 3).Select(i => Make(name + i, car, false)).ToArray();

    private static void GamePlay()
    {
        var handler = Make("GameHandler").AddComponent<Gamehandler>();
        var car = Make("Car");
        handler.car = car;
        // Rigidbody, Collider, controller and crash detector share the Car object, so collide Car
        // ParkedCar reaches its scripts and enter Target0 Car finds its collider.
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        car.AddComponent<RCC_CarControllerV3>();
        var crash = car.AddComponent<CarCollisionDetection>();
        handler.availableCars = Bodies(car, "Body");
        // ParkedCar is tagged Car while Wall keeps the default Untagged, giving one collision
        // target of each kind.
        Make("ParkedCar").AddComponent<Collider>().gameObject.tag = "Car";
        Make("Wall").AddComponent<Collider>();

        var rcc = Make("RccCamera");
        rcc.AddComponent<RCC_Camera>();
        rcc.AddComponent<Camera>();
        var follow = rcc.AddComponent<SmoothFollow>();
        // The follow script's private target and numbers are filled in: the car's transform,
        // distance 6, height 3, and dampings 3 and 2.
        Set(follow, "target", car.transform);
        Set(follow, "distance", 6f);
        Set(follow, "height", 3f);
        Set(follow, "rotationDamping", 3f);
        Set(follow, "heightDamping", 2f);
        handler.rccCamera = rcc;
        // FreeCamera's Camera and TouchCamera1 start disabled, so the pan script gets no Start or
        // Update until something enables it.
        handler.freeCamera = Make("FreeCamera", null, true, 0, 30, 0);
        handler.freeCamera.AddComponent<Camera>().enabled = false;
        handler.freeCamera.AddComponent<TouchCamera1>().enabled = false;
        handler.failCamera = Make("FailCamera", null, true, 0, 10, -10);
        handler.failCamera.AddComponent<Camera>().enabled = false;
        // Each rotation handler gets a car and this handler as Level_identifier: FailCamera's gets
        // the real car, DummyCamera's gets DummyCar.
        handler.cameraRotationHandler1 = handler.failCamera.AddComponent<CameraRotationLevelFail>();
        handler.cameraRotationHandler1.car = car;
        handler.cameraRotationHandler1.Level_identifier = handler;
        handler.dummyCar = Make("DummyCar", null, false);
        handler.dummyCarBodies = Bodies(handler.dummyCar, "DummyBody");
        // DummyCamera hangs under the inactive DummyCar, so its rotation script gets no Awake
        // until DummyCar is activated.
        handler.dummyCamera = Make("DummyCamera", handler.dummyCar, true, 0, 10, -10);
        handler.dummyCamera.AddComponent<Camera>().enabled = false;
        handler.cameraRotationHandler = handler.dummyCamera.AddComponent<CameraRotationLevelComplete>();
        handler.cameraRotationHandler.car = handler.dummyCar;
        handler.cameraRotationHandler.Level_identifier = handler;

        handler.loading = Make("Loading");
        for (int i = 0; i < 5; i++)
        {
            var part = Make("LoadingPart" + i, handler.loading);
            if (i > 2) part.AddComponent<Animator>();
        }
        // Each level: spawn, finish spot, then the parking target and its three stages.
        handler.practiceLevels = new GameObject[55];
        for (int i = 0; i < handler.practiceLevels.Length; i++)
        {
            // Levels are 100 apart on x: level 3 has its Spawn at (300, 0, -20) turned 3 degrees
            // about y, its Spot at (300, 0, 20) and its Target at (305, 0, 10).
            float x = i * 100;
            var level = handler.practiceLevels[i] = Make("Level" + i, null, true, x);
            Make("Spawn" + i, level, true, x, 0, -20).transform.rotation = Quaternion.Euler(0, i, 0);
            Make("Spot" + i, Make("Finish" + i, level), true, x, 0, 20);
            var parking = Make("Parking" + i, level);
            var target = Make("Target" + i, parking, true, x + 5, 0, 10);
            target.AddComponent<Collider>();
            target.AddComponent<MissionSuccessful>().gameHandlerScript = handler;
            Make("FirstStage" + i, parking);
            // Only FirstStage starts active; SecondStage and ThirdStage start inactive and hold
            // points at (x - 5, 0, 15) and (x, 0, 25).
            Make("SecondPoint" + i, Make("SecondStage" + i, parking, false), true, x - 5, 0, 15);
            Make("ThirdPoint" + i, Make("ThirdStage" + i, parking, false), true, x, 0, 25);
        }
        handler.careerModeEnvironment = Make("CareerEnvironment", null, false);
        handler.careerModeLevels = Make("CareerLevels", null, false);

        // Three layouts of seven controls, then the repair offer.
        handler.Controls = new GameObject[22];
        // 22 = 3 × 7 + 1, so Control0 to Control20 form the three layouts and Control21 is the
        // repair offer; each starts inactive with an Image, a disabled Animation and Animator, and
        // a Glow child with its own disabled pair.
        for (int i = 0; i < handler.Controls.Length; i++)
        {
            var control = handler.Controls[i] = Make("Control" + i, null, false);
            control.AddComponent<Image>();
            control.AddComponent<Animation>().enabled = false;
            control.AddComponent<Animator>().enabled = false;
            var glow = Make("Glow" + i, control);
            glow.AddComponent<Animation>().enabled = false;
            glow.AddComponent<Animator>().enabled = false;
        }
        handler.ObjectiveDialogue = Make("ObjectiveDialogue", null, false);
        handler.tutorailDialogue = Make("TutorialDialogue", null, false);
        handler.PauseDialogue = Make("PauseDialogue", null, false);
        handler.afterResumeSheet = Make("AfterResume", null, false);
        handler.levelCompleteDialogue = Make("LevelCompleteDialogue", null, false);
        handler.levelFailDialogue = Make("LevelFailDialogue", null, false);
        handler.stars = Enumerable.Range(0, 3).Select(i => Make("Star" + i, null, false)).ToArray();
        handler.coinImage = Make("CoinImage", null, false);
        handler.spareCoinImage = Make("SpareCoinImage", null, false);
        handler.txt = Make<Text>("ObjectiveText");
        handler.txt2 = Make<Text>("TutorialText");
        // ResumeText0 to 2 start with their Text disabled, while TimeText0 to 2 start enabled.
        handler.afterpausetext = Enumerable.Range(0, 3).Select(i => Make<Text>("ResumeText" + i, false)).ToArray();
        handler.TimeText = Enumerable.Range(0, 3).Select(i => Make<Text>("TimeText" + i)).ToArray();
        handler.totalCoins = Make<Text>("TotalCoins");
        handler.requiredCoins = Make<Text>("RequiredCoins");
        handler.levelCompleteTime = Make<Text>("CompleteTime");
        handler.levelCompleteCoins = Make<Text>("CompleteCoins");
        handler.respawnImage = Make<Image>("RepairBar");

        handler.ButtonClickSound = Make<AudioSource>("ButtonClickSound");
        handler.levelCompleteSound = Make<AudioSource>("CompleteSound");
        handler.levelFailSound = Make<AudioSource>("FailSound");
        handler.starsSound = Make<AudioSource>("StarsSound");
        handler.coinsSound = Make<AudioSource>("CoinsSound");
        handler.gpSound = Make<AudioSource>("GameplayMusic");
        // The crash detector gets the car, the RCC camera object as Camera, FailCamera as
        // Main_Camera, its own collision sound and the handler.
        crash.car = car;
        crash.Camera = rcc;
        crash.Main_Camera = handler.failCamera;
        crash.collisionSound = Make<AudioSource>("CollisionSound");
        crash.gameHandlerScript = handler;
    }
}
