/*
 * Drives a traffic car with constant engine power on each physics step and faces it the other way
 * in Awake when it is not a forward car. It also finds its front-most box collider, which serves
 * as the origin of an obstacle ray. Other methods swap reflection cubemaps on its materials,
 * toggle its light objects and destroy the car on Kill.
 */
using System.Linq;
using UnityEngine;

public class TrafficCar : ServicesProviderRace
{
    public float EnginePower = 10f; //движущая сила
    public CarType CarType;
    public string Name;
    public bool Isforward = true;
    public MeshRenderer AdditionalMeshRender;
    public GameObject LineLight;
    public Transform CarTransform;

    private Vector3 forwardPosition
    {
        get
        {
            return new Vector3(forwardCollider.transform.position.x, 1, forwardCollider.transform.position.z);
        }
    }

    private Transform forwardCollider;
    private Timer timerCheck;
    private WheelsPhysics carController;
    
    void Awake()
    {
        Helper.NullCheck(LineLight);
        carController = GetComponent<WheelsPhysics>();
        timerCheck = new Timer(0.1f);
        CarTransform = transform;
        // Awake runs inside Instantiate, so Isforward must already be set on the prefab for the
        // turn to happen.
        if (!Isforward)
        {
            transform.Rotate(0, 180, 0);
        }



        // The child collider closest to a point 100 units ahead is taken as the front of the car.
        forwardCollider = GetComponentsInChildren<BoxCollider>().OrderBy(x => Vector3.Distance(x.transform.position, transform.position + transform.forward * 100)).First().transform;
    }

    void FixedUpdate()
    {
        carController.Move(EnginePower, EnginePower, 0f);
    }

    void Update()
    {
        if (timerCheck.IsReset())
        {
            var nearestObstacle = GetNearestObstacle();
            if (nearestObstacle != null)
            {
                if (nearestObstacle.transform.root.GetComponent<TrafficCar>()!=null)
                {
                    // Only other traffic cars whose hit collider lies within 3 units of the front
                    // point are examined.
                    if (Vector3.Distance(nearestObstacle.transform.position, forwardPosition) < 3)
                    {
                        var car = nearestObstacle.transform.root;
                        var velocity = car.GetComponent<WheelsPhysics>().Rigidbody.velocity;
                        var localVelocity = car.transform.InverseTransformDirection(velocity);

                    }
                }
            }
        }
    }

    public void SetCubmap(Cubemap cubmap)
    {
        // Reading .material and .materials gives this renderer its own material instances, so
        // other cars built from the same prefab keep their cubemap.
        var material = GetComponent<MeshRenderer>().material;
        material.SetTexture("_Cube", cubmap);
        if (AdditionalMeshRender != null)
        {
            var additionalMaterials = AdditionalMeshRender.materials;
            foreach (var additionalMaterial in additionalMaterials)
            {
                additionalMaterial.SetTexture("_Cube", cubmap);
            }
            AdditionalMeshRender.materials = additionalMaterials;
        }
    }

    public void EnableLights(bool isEnable)
    {
        LineLight.SetActive(isEnable);
    }

    public void EnableLine(bool isEnable)
    {
        // First throws when no child name contains lights_position.
        LineLight.GetComponentsInChildren<Transform>().Where(x => x.name.Contains("lights_position")).First().gameObject.SetActive(isEnable);
    }

    public void Kill()
    {
        CarTransform = null;
        Destroy(gameObject);
    }

    private GameObject GetNearestObstacle()
    {
        RaycastHit hit;
        Ray forwardRay = new Ray(forwardPosition, transform.forward * 4);

        if (Physics.Raycast(forwardRay, out hit))
        {
            return hit.collider.gameObject;
        }
        return null;
    }
}
