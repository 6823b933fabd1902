// The start: does the engine's part. It builds the Title and Main scenes' objects with the game's
// components, as their scene files would hold them, runs frames, clicks and walks the player
// through the triggers. What prints is the game's own log and the stand-ins' lines.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The tests build their scenes and drive input through the public BuildTitle, BuildMain, Click and
/// Walk; Main runs the whole walk-through once.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds the objects made since the last Load; Load wakes them in this order and then empties
    /// the list.
    /// </summary>
    static List<GameObject> built = new List<GameObject>();

    // Objects are built inactive and activated by Load once their fields are set, as a scene load does.
    static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        // The object is turned off before any component is added because AddComponent on an active
        // object runs Awake and OnEnable at once. That would happen before the caller has set
        // fields such as the ad ids, the weights or a warp's target.
        go.SetActive(false);
        go.transform.SetParent(parent?.transform);
        built.Add(go);
        return go;
    }

    static void Load()
    {
        foreach (var go in built) go.SetActive(true);
        // The list is cleared so the next build's Load does not touch objects from an earlier
        // build, which a scene load may since have destroyed or game code deactivated.
        built.Clear();
    }

    static GameObject Trigger(string name, string tag = "Untagged", GameObject parent = null)
    {
        var go = Obj(name, tag, parent);
        go.AddComponent<CapsuleCollider>();
        return go;
    }

    static void Enter(string name, ColliderTag target, UnityAction action)
    {
        var ev = Trigger(name).AddComponent<EventColliderEnter>();
        ev.target = target;
        ev.collideEvent.AddListener(action);
    }

    /// <summary>
    /// AddComponent creates a public UnityEvent field that is left null, so onClick already exists
    /// when the listener is added.
    /// </summary>
    static void Button(GameObject go, UnityAction onClick) => go.AddComponent<Button>().onClick.AddListener(onClick);

    /// <summary>
    /// Find sees only active objects, so clicking a button that is hidden or destroyed throws a
    /// NullReferenceException.
    /// </summary>
    public static void Click(string name) => GameObject.Find(name).GetComponent<Button>().onClick.Invoke();

    /// <summary>
    /// Both names are looked up among active objects. Passing enter as false sends OnTriggerExit
    /// instead of OnTriggerEnter, and only the trigger object's behaviours receive it, with who's
    /// collider as the argument.
    /// </summary>
    public static void Walk(string trigger, string who, bool enter = true) =>
        Host.Trigger(GameObject.Find(trigger).GetComponent<Collider>(), GameObject.Find(who).GetComponent<Collider>(), enter);

    public static void BuildTitle()
    {
        var platform = Obj("Platform");
        platform.AddComponent<TitleSelector>();
        Obj("iOS", parent: platform);
        Obj("Android", parent: platform);
        var start = Obj("Start");
        Button(start, start.AddComponent<TitleMenu>().toMainScene);
        var ads = Obj("AdMob").AddComponent<AdMobLoader>();
        ads.android_ad_ids = new[] { "banner-a", "banner-b" };
        ads.ratio = new[] { 3f, 1f };
        var forum = Obj("Forum");
        Button(forum, forum.AddComponent<BrowserOpener>().OnButtonClicked);
        Obj("News").AddComponent<OpenURL>();
        var hint = Obj("Hint");
        Button(hint, hint.AddComponent<UnityAds01>().ShowRewardedAd);
        foreach (var name in new[] { "HintConfirm", "HintConfirmBack", "HintVeil" }) Obj(name);
        var oldHint = Obj("HintOld");
        Button(oldHint, oldHint.AddComponent<UnityAds01_backup>().ShowRewardedAd);
        Load();
    }

    public static void BuildMain()
    {
        var player = Trigger("Player", "Player");
        player.transform.position = new Vector3(0, 1, -5);
        Trigger("LookCol", "LookCol", player);
        // The MainCamera tag lets Camera.main find this camera. As a child it does not follow the
        // player's position here, so it stays at the origin unless something moves it.
        var camera = Obj("Main Camera", "MainCamera", player);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraShake>();
        Obj("SE").AddComponent<SEPlayer>().Woosh_005 = new AudioClip("woosh_005");
        var oldMan = Obj("SEOldMan");
        oldMan.transform.position = new Vector3(3, 1, 2);
        oldMan.AddComponent<AudioSource>();
        var voices = oldMan.AddComponent<SEOjisan>();
        voices.Ojisan01 = new[] { new AudioClip("ojisan01_a"), new AudioClip("ojisan01_b") };
        voices.Ojisan02 = new[] { new AudioClip("ojisan02_a"), new AudioClip("ojisan02_b") };
        Trigger("Tri_SEOjisan01").AddComponent<Hallucination01>();
        var second = Trigger("Tri_SEOjisan02");
        // The collider is disabled, so Host.Trigger ignores walks into Tri_SEOjisan02 until
        // something enables it. The voices test walks there first and still expects ojisan01 and
        // then ojisan02, once each.
        second.GetComponent<CapsuleCollider>().enabled = false;
        second.AddComponent<Hallucination02>();
        var wall = Trigger("Tri_WallPush");
        wall.AddComponent<Animator>().enabled = false;
        wall.AddComponent<WallPush>();
        var stop = wall.AddComponent<DisableAnimator>();
        var leave = wall.AddComponent<EventColliderExit>();
        leave.target = ColliderTag.LookCol;
        leave.collideEvent.AddListener(() => stop.WaitAndDisable(1));
        Obj("Store").AddComponent<Store>();
        var door = Obj("Door");
        Enter("Tri_Door", ColliderTag.Player, () => door.SetActive(false));
        var lamp = Obj("Lamp");
        var dark = Trigger("Tri_Lamp").AddComponent<EventColliderExit>();
        dark.collideEvent.AddListener(() => lamp.SetActive(false));
        var sign = Obj("Arrow Sign").AddComponent<DestroySelf>();
        Enter("Arrow", ColliderTag.Player, () => sign.Destroy(2));
        Obj("Invoker").AddComponent<Invoker>().ev.AddListener(() => Debug.Log("Main scene awake"));
        var up = Obj("Warp2F").AddComponent<Warp2F>();
        up.obj = player;
        // Warp2F is disabled before Load, so waking it skips OnEnable. Setting enabled to true
        // later calls OnEnable, and the tests expect the player to move about a second after that.
        up.enabled = false;
        // Turning the warp off again when it raises ev means a later stairs contact changes
        // enabled from false to true, which is the only change that calls OnEnable.
        up.ev.AddListener(() => up.enabled = false);
        Enter("Tri_Stairs", ColliderTag.LookCol, () => up.enabled = true);
        var down = Obj("Warp1F").AddComponent<Warp1F>();
        down.obj = player;
        down.enabled = false;
        Obj("Stairs").AddComponent<SceneController>();
        var ghost = Obj("Ghost");
        // A Renderer makes the stub send OnWillRenderObject to this object's behaviours every
        // frame while a main camera exists; the curtain's renderer does the same for Wind.
        ghost.AddComponent<SkinnedMeshRenderer>();
        ghost.AddComponent<LookAt>();
        var debug = Obj("Debug");
        debug.AddComponent<Test2F>().obj = player;
        debug.AddComponent<Test2F1>().obj = ghost;
        Obj("Sign").AddComponent<Billboard>();
        var curtain = Obj("Curtain");
        curtain.AddComponent<Cloth>();
        curtain.AddComponent<SkinnedMeshRenderer>();
        var wind = curtain.AddComponent<Wind>();
        wind.min_center = new Vector3(-1, -1, -1);
        wind.max_center = new Vector3(1, 1, 1);
        wind.external_force = new Vector3(0, 0, 2);
        wind.random_force = new Vector3(1, 0, 1);
        var retry = Obj("Retry");
        Button(retry, retry.AddComponent<UnityAds02>().ShowRewardedAd);
        Load();
    }

    public static void Main()
    {
        SceneManager.LoadScene("Title");
        BuildTitle();
        Host.Run(0.5f);
        Click("Forum");
        Click("Hint");
        Click("HintOld");
        Click("Start");
        // The tests expect the Start button to load Main between 1.9 and 2.1 s after the click, so
        // 2.5 s covers it.
        Host.Run(2.5f);
        if (SceneManager.GetActiveScene().name != "Main") return;
        // The stub's LoadScene only clears objects and sets the scene name, so each scene's
        // contents are built here after it.
        BuildMain();
        Host.Run(0.5f);
        Walk("Tri_SEOjisan01", "LookCol");
        Walk("Tri_SEOjisan02", "LookCol");
        Walk("Tri_WallPush", "LookCol");
        Host.Run(1);
        Walk("Tri_WallPush", "LookCol", false);
        Walk("Tri_Door", "Player");
        Walk("Arrow", "Player");
        Walk("Tri_Lamp", "Player", false);
        Walk("Tri_Stairs", "LookCol");
        Host.Run(2.5f);
        GameObject.Find("Store").GetComponent<Store>().save();

        SceneManager.LoadScene("Main");
        BuildMain();
        Host.Run(0.5f);
        GameObject.Find("Store").GetComponent<Store>().load();
        // The tests expect load to keep Time.timeScale at 100 and the volume at 0 for between 0.9
        // and 1.1 s of frames; 1.5 s lets both return to 1.
        Host.Run(1.5f);
        System.Console.WriteLine("[host] player at " + GameObject.Find("Player").transform.position + "; door open: " + (GameObject.Find("Door") == null) + "; lamp out: " + (GameObject.Find("Lamp") == null) + "; arrow sign left: " + (GameObject.Find("Arrow Sign") != null));
        Click("Retry");
        Host.Run(0.5f);
        BuildTitle();
        Host.Run(0.5f);
    }
}
