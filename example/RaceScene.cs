/*
 * Builds a race scene in code and reports the contacts that physics would give. Build makes an
 * active common services object, then a race services object with the race components, then a HUD
 * canvas with its UI children. Because Create leaves parentless objects inactive, Build activates
 * the race services and HUD only after every component and field is set. Each Frame steps the
 * host, finds the player's car, and sends it OnTriggerEnter for nearby health pickups and
 * OnCollisionEnter for nearby colliders on the traffic head and side layers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for a race scene: builds its objects and prefabs, all art blank, and reports
/// the contacts that Unity's physics would.
/// </summary>
public class RaceScene
{
    /// <summary>
    /// Contact half-width on x; IsNear allows one more on z, so a collider counts when |dx| &lt; 2
    /// and |dz| &lt; 3.
    /// </summary>
    public const float Reach = 2f;

    public GameObject CommonServices;
    public GameObject RaceServices;
    public GameObject CarPrefab;
    public GameObject HelmImage;
    public GameObject GameoverMenu;
    public Text CoinsText;
    public Text BestPointsText;
    public Text ComboOppositText;
    public Image BrokenGlass;
    public GameObject Hud;

    public static RaceScene Build()
    {
        var scene = new RaceScene();
        // Made and activated first, so components on the race services can find it by its
        // CommonServices tag.
        scene.CommonServices = BuildCommonServices();

        scene.CarPrefab = BuildPlayerCar("Sedan");
        scene.RaceServices = Create("RaceServices", "RaceServices");
        scene.RaceServices.AddComponent<RoadManager>();
        scene.RaceServices.AddComponent<RacesHandler>();
        scene.RaceServices.AddComponent<ComboService>();
        var healthSpawner = scene.RaceServices.AddComponent<HealthSpawner>();
        healthSpawner.HealthPrefab = Prefab("HealthPickup");
        // The Health tag and box collider make Frame report this pickup to the car as a trigger.
        healthSpawner.HealthPrefab.tag = "Health";
        healthSpawner.HealthPrefab.AddComponent<BoxCollider>();
        healthSpawner.SpawnWhenBring = Prefab("HealEffect");
        scene.RaceServices.AddComponent<TasksService>();
        var loader = scene.RaceServices.AddComponent<RaceLoaderService>();
        loader.CarPrefab = scene.CarPrefab;
        loader.SpawnPosition = new Vector3(0f, 0f, 0f);
        var trafficCreator = scene.RaceServices.AddComponent<TrafficCreator>();
        trafficCreator.CubmapCar = new Cubemap();
        trafficCreator.CarPrefabs = new List<GameObject> { BuildTrafficCar("Car", CarType.Car), BuildTrafficCar("Truck", CarType.Truck) };

        // No parent, so the canvas stays inactive until the end of Build while its children are
        // added.
        scene.Hud = Create("Canvas", null, true);
        scene.HelmImage = Create("HelmImage", "HelmImage", true, scene.Hud);
        scene.HelmImage.AddComponent<Image>();
        ((RectTransform)scene.HelmImage.transform).sizeDelta = new Vector2(200f, 200f);
        scene.HelmImage.transform.position = new Vector3(1100f, 150f, 0f);
        scene.CoinsText = Create("Coins", null, true, scene.Hud).AddComponent<CoinsUi>().GetComponent<Text>();
        scene.BestPointsText = Create("BestPoints", null, true, scene.Hud).AddComponent<BestPointsUi>().GetComponent<Text>();
        scene.ComboOppositText = Create("ComboOpposit", null, true, scene.Hud).AddComponent<ComboOppositText>().GetComponent<Text>();
        scene.BrokenGlass = Create("BrokenGlass", null, true, scene.Hud).AddComponent<BrokenGlassUi>().GetComponent<Image>();
        scene.BrokenGlass.enabled = false;
        scene.GameoverMenu = Create("GameoverMenu", null, true, scene.Hud);
        // Starts hidden; Program prints whether it is active when the race ends.
        scene.GameoverMenu.SetActive(false);
        scene.Hud.AddComponent<VisibleGameoverUI>().GameoverMenu = scene.GameoverMenu;
        // Each generator gets a parentless, and so inactive, Text label with AnimateUi whose move
        // is delayed 0.5 s.
        AddGenerator<CollideGeneratorUi>(scene.Hud).Prefab = Label("Collide");
        AddGenerator<BonusXGeneratorUi>(scene.Hud).Prefab = Label("BonusX");
        AddGenerator<NearGeneratorUi>(scene.Hud).Prefab = Label("Near");
        AddGenerator<OppositSiteGenerator>(scene.Hud).Prefab = Label("Opposit");

        // Activated last, once every component and reference on them is in place.
        scene.RaceServices.SetActive(true);
        scene.Hud.SetActive(true);
        return scene;
    }

    public GameObject Car
    {
        get
        {
            // Looked up on every call; the prefab also carries CarScriptsInits but is inactive,
            // and FindObjectOfType skips inactive objects, so this finds the spawned car or null.
            var car = Object.FindObjectOfType<CarScriptsInits>();
            return car == null ? null : car.gameObject;
        }
    }

    public T Service<T>() where T : Component
    {
        // A component type present on both objects is taken from the race services.
        return RaceServices.GetComponent<T>() ?? CommonServices.GetComponent<T>();
    }

    /// <summary>
    /// Ends the intro, as the scene's animation does.
    /// </summary>
    public void FinishIntro()
    {
        // Sent through the common event system, so every handler component in the scene hears it.
        Service<EventSystemCommon>().AddEvent(new StartAnimationFinishedEvent());
    }

    /// <summary>
    /// One frame, then the contacts of the player's car with traffic and pickups within reach.
    /// </summary>
    public void Frame(float seconds)
    {
        Host.Frame(seconds);
        // Read after the step, so a car spawned during it is checked in the same frame.
        var car = Car;
        if (car == null)
        {
            return;
        }

        // Only colliders on these two layers, the ones BuildTrafficCar gives its Head and Side
        // children, count as collisions.
        var carLayers = new[] { LayerMask.NameToLayer("SideCollider"), LayerMask.NameToLayer("HeadCollider") };
        // Copied to a list first, so handlers that destroy or create colliders do not alter the
        // sequence being looped; a collider is reported again on every frame it stays within
        // reach.
        foreach (var collider in Object.FindObjectsOfType<BoxCollider>().Where(x => IsNear(x, car)).ToList())
        {
            if (collider.gameObject.tag == "Health")
            {
                car.SendMessage("OnTriggerEnter", collider);
            }
            else if (carLayers.Contains(collider.gameObject.layer))
            {
                // The contact point passed is the collider's own position.
                car.SendMessage("OnCollisionEnter", Host.Collision(collider, collider.transform.position));
            }
        }
    }

    public void Run(float seconds, float frame = 0.02f)
    {
        // Stopping half a frame early absorbs float drift: Run(1f) steps exactly 50 frames of 0.02
        // s.
        for (var elapsed = 0f; elapsed < seconds - frame / 2f; elapsed += frame)
        {
            Frame(frame);
        }
    }

    /// <summary>
    /// The common services of every scene, active.
    /// </summary>
    public static GameObject BuildCommonServices()
    {
        // Tagged CommonServices so Helper.FindCommonServicesObject and ServicesProviderCommon can
        // find it.
        var commonServices = Create("CommonServices", "CommonServices");
        commonServices.AddComponent<SettingsHolder>();
        commonServices.AddComponent<CommonDataLoader>();
        commonServices.AddComponent<EventSystemCommon>();
        commonServices.AddComponent<BonusesAds>();
        commonServices.AddComponent<UnityAds>();
        commonServices.SetActive(true);
        return commonServices;
    }

    private static bool IsNear(Collider collider, GameObject car)
    {
        var offset = collider.transform.position - car.transform.position;
        // Height is ignored; only the x and z distances from the car's position count.
        return Mathf.Abs(offset.x) < Reach && Mathf.Abs(offset.z) < Reach + 1f;
    }

    /// <summary>
    /// A scene object, left inactive until its components are all added, unless it has a parent.
    /// </summary>
    public static GameObject Create(string name, string tag, bool isUi = false, GameObject parent = null)
    {
        var gameObject = new GameObject(name, isUi);
        gameObject.SetActive(false);
        // A null tag keeps the object's default tag.
        gameObject.tag = tag ?? gameObject.tag;
        if (parent != null)
        {
            gameObject.transform.parent = parent.transform;
            gameObject.SetActive(true);
        }

        return gameObject;
    }

    public static GameObject Prefab(string name, GameObject parent = null, Vector3 position = new Vector3())
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent == null ? null : parent.transform;
        gameObject.transform.localPosition = position;
        // A root prefab stays inactive as a template; a child is active, so it is live in any
        // active copy.
        gameObject.SetActive(parent != null);
        return gameObject;
    }

    private static T AddGenerator<T>(GameObject hud) where T : GeneratorUi
    {
        // Named after the generator type and placed at screen point (640, 400).
        var generator = Create(typeof(T).Name, null, true, hud);
        generator.transform.position = new Vector3(640f, 400f, 0f);
        return generator.AddComponent<T>();
    }

    private static GameObject Label(string name)
    {
        var label = Create(name, null, true);
        label.AddComponent<Text>();
        label.AddComponent<AnimateUi>().SecondsDelayMove = 0.5f;
        return label;
    }

    public static MeshRenderer Model(GameObject parent, string name, Vector3 position, Vector3 size)
    {
        var model = Prefab(name, parent, position);
        // The mesh holds only bounds of the given size, centred on the model's origin.
        model.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, size) };
        return model.AddComponent<MeshRenderer>();
    }

    public static GameObject BuildPlayerCar(string name)
    {
        var car = Prefab(name);
        var rigidbody = car.AddComponent<Rigidbody>();
        rigidbody.mass = 1200f;
        car.AddComponent<WheelsPhysics>().Rigidbody = rigidbody;
        // Added before the GetComponent calls below, which read components this method does not
        // add itself.
        car.AddComponent<CarScriptsInits>();

        var axis = car.GetComponent<CarAxisInitializer>();
        var wheelSize = new Vector3(0.3f, 0.6f, 0.6f);
        // Wheels sit 0.8 to each side and 1.3 ahead of or behind the car's origin, at height 0.3.
        axis.WheelFL = Model(car, "WheelFL", new Vector3(-0.8f, 0.3f, 1.3f), wheelSize).GetComponent<MeshFilter>();
        axis.WheelFR = Model(car, "WheelFR", new Vector3(0.8f, 0.3f, 1.3f), wheelSize).GetComponent<MeshFilter>();
        axis.WheelRL = Model(car, "WheelRL", new Vector3(-0.8f, 0.3f, -1.3f), wheelSize).GetComponent<MeshFilter>();
        axis.WheelRR = Model(car, "WheelRR", new Vector3(0.8f, 0.3f, -1.3f), wheelSize).GetComponent<MeshFilter>();
        // The body model goes to CarDeclinationPhysics and is the only entry of MainMeshRenderers.
        var body = Model(car, "Body", new Vector3(0f, 0.8f, 0f), new Vector3(1.8f, 1f, 4f));
        car.GetComponent<CarDeclinationPhysics>().CarBody = body.gameObject;

        var info = car.GetComponent<CarInfo>();
        info.Name = name;
        info.UiSprite = new Sprite();
        info.MainMeshRenderers = new List<MeshRenderer> { body };
        info.LightsContainer = Prefab("Lights", car);
        return car;
    }

    public static GameObject BuildTrafficCar(string name, CarType carType)
    {
        var car = Prefab(name);
        var rigidbody = car.AddComponent<Rigidbody>();
        car.AddComponent<WheelsPhysics>().Rigidbody = rigidbody;
        car.AddComponent<MeshRenderer>();
        // The head collider sits 2 ahead of centre; these two colliders are what Frame reports as
        // collisions.
        Collider(car, "Head", new Vector3(0f, 0.5f, 2f), "HeadCollider");
        Collider(car, "Side", new Vector3(0f, 0.5f, 0f), "SideCollider");
        var debris = Prefab("Debris", car);
        debris.SetActive(false);
        car.AddComponent<ObjectContainer>().Objects = new List<GameObject> { debris };

        var trafficCar = car.AddComponent<TrafficCar>();
        trafficCar.Name = name;
        trafficCar.CarType = carType;
        trafficCar.LineLight = Prefab("LineLight", car);
        Prefab("lights_position", trafficCar.LineLight);
        return car;
    }

    private static void Collider(GameObject car, string name, Vector3 position, string layer)
    {
        var collider = Prefab(name, car, position);
        collider.AddComponent<BoxCollider>();
        collider.layer = LayerMask.NameToLayer(layer);
    }
}
