/*
 * On start, checks its references, then spawns the first of CarPrefabs at this object's position
 * and rotation and shows that car's parameters by its CarInfo name. IsCarBought looks the car name
 * up in the player's saved BoughtCars.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Shows a garage car and its parameters.
/// </summary>
public class CarSelector : ServicesProviderCommon
{
    public List<GameObject> CarPrefabs;
    public CarInfoPanel CarInfoPanel;
    public Animator ColourInfoAnimator;

    public GameObject VisibleInstanceCar { get; private set; }

    private void Start()
    {
        // Throws before anything is spawned if a reference is unset.
        Helper.NullCheck(CarPrefabs);
        Helper.NullCheck(CarInfoPanel);
        Helper.NullCheck(ColourInfoAnimator);

        VisibleInstanceCar = Instantiate(CarPrefabs.First(), transform.position, transform.rotation);
        CarInfoPanel.ShowCarParameters(VisibleInstanceCar.GetComponent<CarInfo>().Name);
    }

    public bool IsCarBought(string carName)
    {
        return CommonDataLoader.PlayerData.BoughtCars.ContainsKey(carName);
    }
}
