/*
 * Turns frame deltas into ticks for the player's unit. Each second tick drives work and saving.
 * Every 60th second tick runs the minute tick, which updates age and drains energy. Every sixth
 * minute tick also runs On6MinuteTick. InitInfo must run before Update, because the ticks use
 * maomiUnit.
 */
using UnityEngine;

public class RoleMgr
{
    private GameTestState curGameState;

    public MaoMiUnitInfo maomiUnit;

    float onesecond = 1.0f;

    int oneMinute = 60;
    int Minute6 = 6;

    public RoleMgr(GameTestState gameState)
    {
        curGameState = gameState;
        RegisterEvent();
    }

    public void SaveUserInfoToData()
    {
        maomiUnit.SaveToPrefs();
    }

    public void RegisterEvent()
    {
    }

    public void InitInfo()
    {
        this.maomiUnit = Game.inst.playerInfo;
        onesecond = 1.0f;
        oneMinute = 60;
    }

    void OnOneMinuteTick()
    {
        Logger.Debug("mgr OnOneMinuteTick ");
        Game.inst.playerInfo.UpdateAge();
        maomiUnit.OnOneMinuteTick();
        if (Minute6 > 1)
        {
            Minute6--;
        }
        else
        {
            Minute6 = 6;
            maomiUnit.On6MinuteTick();
        }
    }

    void OnOneSecondTick()
    {
        maomiUnit.OnOneSecondTick();

        if (oneMinute > 1)
        {
            oneMinute--;
        }
        else
        {
            oneMinute = 60;
            OnOneMinuteTick();
        }
    }

    public void Update(float dt)
    {
        // The overshoot is carried into the next second. For example, onesecond 0.3 with dt 0.5
        // ticks once and sets onesecond to 0.8. There is at most one tick per call.
        if (onesecond > dt)
        {
            onesecond -= dt;
        }
        else
        {
            float leftTime = dt - onesecond;
            onesecond = 1 - leftTime;
            OnOneSecondTick();
        }
    }

    private void OnChangeUnitProperty(int propType, int changeValue)
    {
        CalCalsaDexState();
        
    }

    private void CalCalsaDexState()
    {
    }
}
