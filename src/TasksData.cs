/*
 * Saved task list plus distance totals for races and backward races.
 */
using System.Collections.Generic;

public class TasksData
{
    public List<Task> Tasks = new List<Task>();
    public float DistanceRaces;
    public float DistanceBackwardRaces;
}
