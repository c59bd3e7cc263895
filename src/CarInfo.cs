/*
 * Holds a car's display data, its name and the renderers whose colour and reflection cubemap can
 * be changed from settings or menus.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarInfo : ServicesProviderCommon {
    public Sprite UiSprite;
    public string Name;

    public List<MeshRenderer> MainMeshRenderers;
    public GameObject LightsContainer;

    private void Start() {
        Helper.NullCheck(UiSprite);
        Helper.NullCheck(MainMeshRenderers);
    }

    public void SetColor(string colorKey, float amplifire = 1.0f) {
        Color color = Helper.GetColorByColorKey(this.SettingsHolder, colorKey);
        color *= amplifire;
        foreach (MeshRenderer mesh in MainMeshRenderers) {
            // Renderer.material gives each renderer its own material instance, so the colour
            // affects only this car.
            mesh.material.color = color;
        }
    }

    public void SetCubmap(Cubemap cubmap) {
        foreach (var renderer in MainMeshRenderers) {
            // sharedMaterial is changed in place, so every object using the same material gets the
            // new cubemap.
            var material = renderer.sharedMaterial;
            material.SetTexture("_Cube", cubmap);
        }
    }

    public void EnableLights(bool isEnalbe) {
        LightsContainer.SetActive(isEnalbe);
    }
}
