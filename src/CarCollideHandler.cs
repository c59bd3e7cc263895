/*
 * Keeps the player car's health within 0..1 and reacts to its collisions and pickups. Contact with
 * walls or traffic cars spawns a spark effect and lowers health, with the damage amounts read from
 * SettingsHolder. A halving bonus applies when the matching ad bonus is active. Hitting a traffic
 * car scores it once, marks it for timed destruction and takes it out of further collisions.
 * Health pickups raise health. When health reaches zero, Update slows time and raises
 * CarIsDeadEvent once. A finished ad result then restores full health and removes the last car hit
 * head-on.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class CarCollideHandler : ServicesProviderRace, IEventHandler {
    public float ImpulsePower = 10000.0f;
    public float DelaySideDamage = 0.5f;

    const string damageSideKey = "damageSide";
    const string effectName = "spires";

    /// <summary>
    /// Set once on death so the death event is raised only once until the ad revival resets it.
    /// </summary>
    bool IsDead = false;
    Timer nextSideDamage = null;
    CarInfo carInfo = null;

    public float Health {
        get; private set;
    }

    public float DamageSide {
        get {
            return GetDamageSide();
        }
    }

    /// <summary>
    /// Traffic car last hit on a HeadCollider, kept so a revival can remove it from the road.
    /// </summary>
    GameObject lastCollideHead = null;

    GameObject spiresPrefab = null;
    WheelsPhysics wheelsPhysics = null;

    private void Awake() {
        Health = 1.0f;
        spiresPrefab = Resources.Load(effectName) as GameObject;
        wheelsPhysics = GetComponent<WheelsPhysics>();
    }

    /// <summary>
    /// The side-damage timer is created here because DelaySideDamage may be changed in the
    /// inspector after Awake.
    /// </summary>
    private void Start() {
        nextSideDamage = new Timer(DelaySideDamage);
        carInfo = GetComponent<CarInfo>();
        EventSystemCommon.Registrate(this);
    }

    private void Update() {
        // Health reaches exactly 0 through the clamp in IncrementHealth, so this fires on the
        // frame after lethal damage.
        if (!IsDead && Health <= 0.0f) {
            IsDead = true;
            StartCoroutine(Slowmore());
            EventSystemCommon.AddEvent(new CarIsDeadEvent());
        }
    }

    IEnumerator Slowmore() {
        // Slows time to a fifth of normal speed. The coroutine ends one frame later and does not
        // change the scale back.
        Time.timeScale = 0.2f;
        yield return 0;
    }

    public void EventHandler(IEvent gameEvent) {
        if (gameEvent is ContinueRaceAfterCrashAdsResultEvent) {
            var result = (gameEvent as ContinueRaceAfterCrashAdsResultEvent).Result;
            // Only a fully watched ad revives the car; skipped or failed results leave it dead.
            if (result == ShowResult.Finished) {
                if (lastCollideHead != null) {
                    Destroy(lastCollideHead);
                }

                IsDead = false;
                Health = 1.0f;
            }
        }
    }

    private void OnCollisionEnter(Collision collision) {
        CollistinHandler(collision);
    }

    /// <summary>
    /// Stay contacts are handled too, so a continuing scrape spawns sparks every physics step and
    /// can keep applying wall damage.
    /// </summary>
    private void OnCollisionStay(Collision collision) {
        CollistinHandler(collision);
    }

    private void OnTriggerEnter(Collider other) {
        TriggerHandler(other);
    }

    private bool IsHealth(Collider other) {
        return other.gameObject.tag == "Health";
    }

    private bool IsCarCollision(Collision collision) {
        return collision.collider.gameObject.layer == LayerMask.NameToLayer("SideCollider")
            || collision.collider.gameObject.layer == LayerMask.NameToLayer("HeadCollider");
    }

    private bool IsWallCollision(Collision collision) {
        return collision.collider.gameObject.layer == LayerMask.NameToLayer("Wall");
    }

    private void TriggerHandler(Collider other) {
        if (IsHealth(other)) {
            Destroy(other.gameObject);
            // Adds the configured potion value and spawns the pickup effect parented to the car.
            // Health is still clamped at 1.
            IncrementHealth((float)this.SettingsHolder.Settings["common"]["healthPotionValue"]["values"]);
            Instantiate(this.HealthSpawner.SpawnWhenBring, transform.position, Quaternion.Euler(90, 0, 0), transform);
        }
    }

    private void CollistinHandler(Collision collision) {
        Instantiate(spiresPrefab, collision.contacts.First().point, new Quaternion());

        // Wall damage applies only when nextSideDamage.IsReset() returns true; a wall contact at
        // other times only spawns sparks.
        if (IsWallCollision(collision) && nextSideDamage.IsReset()) {
            IncrementHealth(-DamageSide);
        } else if (IsCarCollision(collision)) {
            var targetCar = collision.collider.transform.root;
            // A car already carrying DestroyOnTime was hit before. Returning here keeps each
            // traffic car from being damaged or scored twice.
            if (targetCar.gameObject.GetComponent<DestroyOnTime>() != null) {
                return;
            }

            if (collision.collider.gameObject.layer == LayerMask.NameToLayer("HeadCollider")) {
                lastCollideHead = targetCar.gameObject;
                EventSystemCommon.AddEvent(new HeadColissionEvent());
            }

            targetCar.GetComponent<ObjectContainer>().EnableAll();

            var timeDestroy = (float)this.SettingsHolder.Settings["common"]["disappearingTimeDestroyedCar"]["values"];
            targetCar.gameObject.AddComponent<DestroyOnTime>().DestroyByTime(timeDestroy);

            var targetCarType = targetCar.GetComponent<TrafficCar>();
            var key = targetCarType.Name;
            // Damage is looked up by the traffic car's Name. The bonus halves only positive
            // values, so a negative entry still heals at full size.
            var delta = (float)this.SettingsHolder.Settings["carsTraffic"]["damage"][key];
            if (this.BonusesAds.IsHasBonus(AdsType.DoubleDurabilityBeforeRace) && delta > 0.0f) {
                delta /= 2.0f;
            }

            IncrementHealth(-delta);

            // The setting is converted to float and then truncated to int, so a value of 12.7
            // yields 12 points.
            var points = (int)(float)this.SettingsHolder.Settings["carsTraffic"]["points"][key];

            // Moves every box collider of the hit car to NoCollideMe so it stops producing
            // collisions.
            targetCar.gameObject.GetComponentsInChildren<BoxCollider>().ToList().ForEach(x => x.gameObject.layer = LayerMask.NameToLayer("NoCollideMe"));

            targetCarType.GetComponent<WheelsPhysics>().M_Topspeed = 100000.0f;
            var carLod = targetCar.gameObject.GetComponent<CarLod>();
            if (carLod != null) {
                carLod.enabled = false;
            }

            var ai = targetCar.gameObject.GetComponent<AiCar>();
            if (ai != null) {
                ai.enabled = false;
            }

            RaceManager.IncrementPoints(targetCarType.CarType, points);
            EventSystemCommon.AddEvent(new TrafficCarDestroyedEvent() { Poins = points });
        }
    }

    /// <summary>
    /// Example: health 0.3 with -0.5 gives -0.2, clamped to 0, which triggers death on the next
    /// Update.
    /// </summary>
    private void IncrementHealth(float value) {
        Health += value;
        Health = Mathf.Clamp(Health, 0.0f, 1.0f);
    }

    /// <summary>
    /// Wall damage is keyed by this car's CarInfo.Name and halved under the same ad bonus as
    /// traffic damage.
    /// </summary>
    private float GetDamageSide() {
        var delta = (float)this.SettingsHolder.Settings["cars"][damageSideKey][carInfo.Name];
        return this.BonusesAds.IsHasBonus(AdsType.DoubleDurabilityBeforeRace) ? delta / 2.0f : delta;
    }
}
