using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Loads the player's data from PlayerPrefs on first use, or makes a new player's, and saves it.
/// </summary>
public class CommonDataLoader : ServicesProviderCommon
{
    private const string playerDataKey = "PlayerData";
    private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

    private PlayerData playerData;

    public PlayerData PlayerData
    {
        get
        {
            if (playerData == null)
            {
                playerData = PlayerPrefs.HasKey(playerDataKey)
                    ? JsonConvert.DeserializeObject<PlayerData>(PlayerPrefs.GetString(playerDataKey), jsonSettings)
                    : CreatePlayerData();
            }

            return playerData;
        }
    }

    public void SavePlayerPrefs()
    {
        PlayerPrefs.SetString(playerDataKey, JsonConvert.SerializeObject(PlayerData));
        PlayerPrefs.Save();
    }

    public void ClearBoughtCars()
    {
        PlayerData.BoughtCars.Clear();
    }

    /// <summary>
    /// Every bought car gets the first colour of the "colors" settings.
    /// </summary>
    public void SetBoughtFirstColor()
    {
        var firstColor = SettingsHolder.Settings["colors"].First().Value.Keys.First();
        foreach (var colors in PlayerData.BoughtCars.Values.Where(x => !x.Contains(firstColor)))
        {
            colors.Add(firstColor);
        }
    }

    private PlayerData CreatePlayerData()
    {
        var data = new PlayerData();
        data.TasksData.Tasks = SettingsHolder.Settings["tasks"]["distance"].Keys.Select(x => new Task { Key = x }).ToList();
        return data;
    }
}
