/// <summary>
/// A task of the "tasks" settings, finished once a race's distance reaches its goal.
/// </summary>
public class Task
{
    public string Key;
    public bool IsFinished;

    public void UpdateRace(RacesHandler racesHandler)
    {
        var distance = (float)racesHandler.SettingsHolder.Settings["tasks"]["distance"][Key];
        if (racesHandler.GetRichDistance() >= distance)
        {
            IsFinished = true;
        }
    }
}
