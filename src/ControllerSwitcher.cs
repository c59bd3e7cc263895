/*
 * Lets several steering components share one car while only the one matching the player's stored
 * controller type stays enabled. Subclasses call Init from Start and must override GetMyType,
 * whose base version throws.
 */
using System;
using UnityEngine;

public class ControllerSwitcher : CarRotator, IEventHandler
{
    private ControllerType SelectedController {
        get
	    {
		    return CommonDataLoader.PlayerData.ControllerType;
	    }
    }

    protected void Init()
    {
        EventSystemCommon.Registrate(this);
        TryEnable();
    }

    public void EventHandler(IEvent gameEvent)
    {
        if (gameEvent is ControllerSettingsChangedEvent)
        {
            TryEnable();
        }

        if (gameEvent is ContinueRaceAfterCrashAdsResultEvent)
        {
            TryEnable();
        }

        // Death or a win disables steering until a later settings or continue event enables it
        // again.
        if (gameEvent is CarIsDeadEvent || gameEvent is PlayerWinEvent)
        {
            DisableControll();
        }
    }

    private void TryEnable()
    {
        if (SelectedController == GetMyType())
        {
            enabled = true;
            // Other components learn of the active controller through this event.
            EventSystemCommon.AddEvent(new ControllerChanged(){Controller = this});
        }
        else
        {
            enabled = false;
        }
    }

    private void DisableControll()
    {
        enabled = false;
    }

    protected virtual ControllerType GetMyType()
    {
        throw new Exception("no overrided");
    }
}
