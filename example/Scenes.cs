// Plays Unity's part for the example: builds in code the scenes the scripts expect, with objects
// named after the fields that hold them. Art is left out: blank objects stand in its place.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Register runs on every Host.Start, and Scenes.Find takes the first match, so clearing
        // first stops duplicates from building up.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(("MainMenu", MainMenu));
        // The Store scene builds no objects.
        Engine.Scenes.Add(("Store", () => { }));
        Engine.Scenes.Add(("Game", Game));
    }

    static GameObject Obj(string name, bool active = true, GameObject parent = null)
    {
        var g = new GameObject(name);
        // activeInHierarchy also needs every parent to be active, so an active child of an
        // inactive object still counts as inactive.
        g.SetActive(active);
        if (parent != null)
            g.transform.parent = parent.transform;
        return g;
    }

    static T Add<T>(string name, bool active = true, GameObject parent = null) where T : Component, new()
    {
        return Obj(name, active, parent).AddComponent<T>();
    }

    /// <summary>
    /// Names are "name index", for example "HudElements 3", and the commands and tests find objects
    /// by these names.
    /// </summary>
    static GameObject[] Objs(string name, int count, bool active)
    {
        var all = new GameObject[count];
        for (int i = 0; i < count; i++)
            all[i] = Obj(name + " " + i, active);
        return all;
    }

    static UIPanel Panel(string name, bool active = false)
    {
        return Add<UIPanel>(name, active);
    }

    // Gives each UILabel field of a script a label named after the field.
    static void Labels(MonoBehaviour script)
    {
        // Only public instance fields whose type is exactly UILabel are filled. Each one gets a
        // new label object named after the field, so the tests read that field's text through the
        // field's name.
        foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (f.FieldType == typeof(UILabel))
                f.SetValue(script, Add<UILabel>(f.Name));
    }

    static void MainMenu()
    {
        // Engine.Load calls the build and then Wake, so all the wiring done here is in place
        // before any Awake runs.
        Labels(Add<MenuManager>("MenuManager"));
        var main = Add<Main>("Main");
        main.Adds = Obj("Adds");
        // Moregame starts inactive, unlike Adds.
        main.Moregame = Obj("Moregame", false);
    }

    static Sounds Sound(string name)
    {
        var s = Add<Sounds>(name);
        s.Source = s.gameObject.AddComponent<AudioSource>();
        s.Beep = new AudioClip { name = "Beep" };
        s.Go = new AudioClip { name = "Go" };
        s.GameLose = new AudioClip { name = "GameLose" };
        return s;
    }

    static GameObject Car(string name)
    {
        // Cars start inactive and tagged Player. Their 2 by 1.5 by 4 collider is what a bay's box
        // must wholly contain.
        var car = Obj(name, false);
        car.tag = "Player";
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<MeshCollider>().size = new Vector3(2, 1.5f, 4);
        var cams = Obj("Cams", true, car);
        // Both camera rigs start inactive under Cams. The tests reach them as Cams/Car Camera Rig
        // and Cams/Car Camera Rig Driver.
        Obj("Car Camera Rig", false, cams);
        Obj("Car Camera Rig Driver", false, cams);
        car.AddComponent<RCC_CameraConfig>().MyCams = cams.transform;
        // The child named Car is the one whose local angles GameManager.Refresh is tested to
        // reset.
        Obj("Car", true, car);
        return car;
    }

    static GameObject Level(int number, GameManager gm, Vector3 bay)
    {
        // A level starts inactive, and its bay sits at the given offset. The level and the arrow
        // have no offset of their own, so the arrow's world position equals the bay offset.
        var level = Obj("Level " + number, false);
        var park = Obj("park 1", true, level);
        park.transform.localPosition = bay;
        var arrow = Obj("yellow aerrow", true, park);
        // A 4 by 3 by 7 trigger box. At bay (10, 0, 20) it spans x 8 to 12, y -1.5 to 1.5 and z
        // 16.5 to 23.5. A car at (10, 0, 20) spans z 18 to 22 and fits inside; a car at (10, 0,
        // 22) spans z 20 to 24 and does not.
        arrow.AddComponent<BoxCollider>().size = new Vector3(4, 3, 7);
        var pc = arrow.AddComponent<ParkingCollider>();
        pc.GM = gm;
        pc.Blue = new Material { name = "Blue" };
        pc.Yellow = new Material { name = "Yellow" };
        foreach (var line in new[] { "Line", "Border" })
            Add<MeshRenderer>(line, true, arrow).material = pc.Yellow;
        return level;
    }

    static void Game()
    {
        var gm = Add<GameManager>("GameManager");
        var gt = Add<GameTimer>("GameTimer");
        var mh = Add<MissionHandler>("MissionHandler");
        var iop = Add<InputOptions>("InputOptions");

        gm.GT = gt;
        gm.MH = mh;
        gm.IOP = iop;
        gm.Ads = Add<TestAds>("Ads");
        gm.pause = Panel("pause");
        gm.LoseGame = Panel("LoseGame");
        gm.Wingame = Panel("Wingame");
        // MainPanel is the only panel built active.
        gm.MainPanel = Panel("MainPanel", true).gameObject;
        Labels(gm);
        gm.HudElements = Objs("HudElements", 10, true);
        // Element 3 is renamed Park, and the same object becomes ParkingBtn below.
        gm.HudElements[3].name = "Park";
        foreach (var h in gm.HudElements)
            h.AddComponent<UIButton>();
        gm.ParkingBtn = gm.HudElements[3];
        gm.S = Sound("GameSounds");
        // One array is shared by both fields, so a change made through either one shows in the
        // other.
        gm.CarsToDisplay = mh.PlayercarPrefab = new[] { Car("Car 1"), Car("Car 2") };
        gm.EnemyCarsToDisplay = Objs("EnemyCarsToDisplay", 2, true);
        gm.CarCameras = Objs("CarCameras", 3, false);
        gm.BackMirrors = Objs("BackMirrors", 3, false);
        gm.PluginItems = Objs("PluginItems", 2, false);
        gm.DashBoard = Obj("DashBoard", false);
        gm.Needle = Obj("Needle").transform;
        // Lading starts inactive under an active LoadingPanel, so activating Lading alone makes it
        // visible.
        gm.Lading = Obj("Lading", false, Obj("LoadingPanel"));
        gm.BlastParticles = Obj("BlastParticles", false);
        var intro = Add<IntroCamera>("IntroCamera");
        intro.MH = mh;
        // The start point from which the intro camera is tested against the Level 2 bay at (-15,
        // 0, 30).
        intro.transform.position = new Vector3(0, 10, -20);
        gm.IntroCamera = intro.gameObject;

        gt.GM = gm;
        gt.S = Sound("CountDownSounds");
        gt.GearSlider = Add<Scrollbar>("GearSlider");
        Labels(gt);

        iop.GM = gm;
        iop.GT = gt;
        iop.SL = Add<UISlider>("SL");
        iop.UseG = Add<UIToggle>("UseG");
        iop.HUD = Panel("HUD").gameObject;
        iop.Controls = Panel("Controls").gameObject;
        iop.Challenges = Panel("Challenges").gameObject;
        iop.Navigators = Objs("Navigators", 2, false);
        iop.Offs = Objs("Offs", 3, false);
        iop.SteeringWheel = Obj("SteeringWheel", false);
        iop.Gear = Obj("Gear", false);
        iop.NoGear = Obj("NoGear", false);
        iop.RaceBtn = Obj("RaceBtn", false);
        iop.BrakeBtn = Obj("BrakeBtn", false);

        mh.GM = gm;
        mh.Lock = Obj("Lock", false);
        // Two levels, with bays at (10, 0, 20) and (-15, 0, 30). Start positions and rotations are
        // parallel arrays of the same length two.
        mh.Levels = new[] { Level(1, gm, new Vector3(10, 0, 20)), Level(2, gm, new Vector3(-15, 0, 30)) };
        mh.PlayerPositions = new[] { new Vector3(0, 0, 0), new Vector3(5, 0, -5) };
        mh.PlayerRotations = new[] { new Vector3(0, 0, 0), new Vector3(0, 90, 0) };
        Labels(mh);
        // The arrow is parented to an active holder, so the arrow's own position is its world
        // position plus the holder's position at the origin.
        mh.Arrow = Add<DirectionArrow>("Arrow", true, Obj("ArrowHolder"));
        Add<HorizontalBarrier>("Barrier");
        // Notification starts inactive, so Wake skips its Awake until it is activated.
        Labels(Add<Notification>("Notification", false));
    }
}
