/*
 * Holds the pet's saved state and the rules that change it: four properties kept between 0 and
 * 100, a derived unit state, an age taken from the creation time, two waste counters and an
 * optional work job. RoleMgr's timers call the tick methods, which change properties through
 * ChangeProp. ChangeProp clamps each change, raises UI events and re-derives the state through
 * FreshFeeling. Most changes only set isDirty, and OnOneSecondTick then writes the record through
 * PlayerPrefsMgr in one save. LoadFromPrefs restores the record and replays the time spent offline
 * as six-minute ticks.
 */
using System.Collections.Generic;
using UnityEngine;
using TalvaFen;

public class MaoMiUnitInfo
{
    public uint miaoId;
    public string szNickName = string.Empty;
    /// <summary>
    /// Indexed by the Common.CALSADEX_PROP constants. ChangeProp keeps each value between 0 and
    /// 100, and a new unit starts with every entry at 100.
    /// </summary>
    public int[] property = new int[4];

    public int iAge;//年龄

    public int unitState;//状态
    public bool IsIll { get { return unitState == MaoMiUnitStatus.MMUNIT_STATUS_ILL; } }

    public bool IsWeak { get { return unitState == MaoMiUnitStatus.MMUNIT_STATUS_WEAK; } }

    public CalsaDexProto miaoProto;

    public Dictionary<int, ActionProto> mActionDics = new Dictionary<int, ActionProto>();

    /// <summary>
    /// Number of six-minute steps needed to add one to xiaobianCount (genbianValue1) or to
    /// dabianCount (genbianValue2).
    /// </summary>
    public const int genbianValue1 = 5;
    public const int genbianValue2 = 10;

    /// <summary>
    /// These values are progress toward the next count. The counts are what lower hygiene and what
    /// CleanBian removes.
    /// </summary>
    public int dabianValue;
    public int xiaobianValue;

    public int dabianCount;
    public int xiaobianCount;

    public long createTimestamp;

    /// <summary>
    /// Seconds into the current hour of age, as set by UpdateAge. On an exact hour it is stored as
    /// 3600 rather than 0.
    /// </summary>
    public int leftMonthSec = 60 * 60;

    public MiaoWork miaowork;

    /// <summary>
    /// After loading, this holds the last save timestamp. LoadFromPrefs then turns it into elapsed
    /// offline seconds.
    /// </summary>
    public int offLineSecond;

    /// <summary>
    /// State-changing methods set this flag, and OnOneSecondTick clears it when it saves, so a
    /// burst of changes costs only one write.
    /// </summary>
    private bool isDirty = false;
    public MaoMiUnitInfo()
    {
        property[0] = 100;
        property[1] = 100;
        property[2] = 100;
        property[3] = 100;
        iAge = 0;
    }

    //状态控制
    public void LoadFromPrefs()
    {
        int curTimestamp = (int)Utility.GetCurTimeStamp();
        Singleton<PlayerPrefsMgr>.instance.LoadUserInfoData(this, curTimestamp);
        // Remaining work seconds are recomputed from the stored end time. A job that ran out while
        // the game was closed is paid and cleared here.
        miaowork = Singleton<PlayerPrefsMgr>.instance.GetMiaoWorkInfo();
        if (miaowork != null && miaowork.param2 <= 0)
        {
            miaowork.OnFinishWork();
            miaowork = null;
            Singleton<PlayerPrefsMgr>.instance.SaveMiaoWorkInfo(miaowork);

            EventDispatcher.TriggerEvent<bool>("OnUIWorking", false);
        }
        miaoProto = CalsaDexProtoManager.instance.Find(this.miaoId);
        // Example: a record saved at 1000 and loaded at 4600 gives 3600 seconds. A current time
        // earlier than the save gives 0.
        if (curTimestamp > this.offLineSecond)
        {
            this.offLineSecond = curTimestamp - this.offLineSecond;
        }
        else
        {
            this.offLineSecond = 0;
        }
        
        Logger.Warning("offline second: " + this.offLineSecond);
        // Each count covers six minutes offline; the remainder is dropped.
        OnOffline6MinuteTick(this.offLineSecond / 360);
        // Age and state are refreshed after the catch-up so that they reflect its drain.
        UpdateAge();
        FreshFeeling(true);
    }

    public void SaveToPrefs()
    {
       
        Singleton<PlayerPrefsMgr>.instance.SaveUserInfoData(this);
    }

    public int GetEnergy()
    {
        return this.property[Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY];
    }

    public bool CanEnterPlay()
    {
        // Both mood and energy must be at least 50.
        if (property[Common.CALSADEX_PROP.CALSADEX_PROP_MOOD] >= 50 && property[Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY] >= 50)
        {
            return true;
        }

        return false;
    }

    public bool IsIllState()
    {
        return this.unitState == MaoMiUnitStatus.MMUNIT_STATUS_ILL;
    }

    public void ChangeStateNormal()
    {
        // This check relies on the numeric order of the MaoMiUnitStatus values. States above
        // NORMAL are re-derived without the illness check.
        if (unitState <= MaoMiUnitStatus.MMUNIT_STATUS_NORMAL)
        {
            return;
        }

        FreshFeeling(false);
    }

    //换肤
    public bool ChangeOutLook (uint _miaoId)
    {
        // An unknown id or the current id is rejected with a prompt and false. Only a real change
        // marks the record dirty and raises OnUIChangeOutLook.
        CalsaDexProto miao_proto = CalsaDexProtoManager.instance.Find(_miaoId);
        if (miao_proto == null)
        {
            PromptShow.Show("该肤色配置找不到！");
            return false;
        }

        if (this.miaoId == _miaoId)
        {
            PromptShow.Show("您已经是该肤色了！");
            return false;
        }

        this.miaoProto = miao_proto;
        this.miaoId = _miaoId;
        isDirty = true;
        EventDispatcher.TriggerEvent<CalsaDexProto>("OnUIChangeOutLook", miaoProto);

        return true;
    }

    //创建喵空
    public void CreateCalsaDex(uint miaoId, string nickName)
    {
        this.miaoId = miaoId;
        this.szNickName = nickName;
        this.leftMonthSec = 3600;
        this.unitState = MaoMiUnitStatus.MMUNIT_STATUS_NORMAL;
        miaoProto = CalsaDexProtoManager.instance.Find(miaoId);
        createTimestamp = Utility.GetCurTimeStamp();
        UpdateAge();
        // The unit is saved at once instead of waiting for isDirty, so it exists on disk before
        // the first tick.
        Singleton<PlayerPrefsMgr>.instance.SaveUserInfoData(this);

        //初始送金币
        Game.inst.Gold = 2000;
    }

    //更新年龄
    public void UpdateAge()
    {  
        // Age is whole hours since creation, e.g. 7200 seconds gives 2 and 7199 gives 1.
        int age = 0;
        long pastSec = Utility.GetPassSecondByStamp(createTimestamp);
        leftMonthSec = (int)(pastSec % 3600);
        // Both branches compute the same age; only leftMonthSec differs on an exact hour.
        if (leftMonthSec == 0)
        {
            age = (int)(pastSec / 3600);
            
            leftMonthSec = 60 * 60;
        }
        else
        {
            age = (int)(pastSec / 3600);
        }

        // OnUIChangeAge fires only when the whole-hour age changes, so the minute ticks in between
        // raise no event.
        if (this.iAge != age)
        {
            this.iAge = age;
            EventDispatcher.TriggerEvent("OnUIChangeAge");
        }
    }

    public void ChangeProp(int propType, int changeValue, bool checkIll = false)
    {
        // Types at or past CALSADEX_PROP_MAX are ignored, and so are zero changes.
        if (propType >= Common.CALSADEX_PROP.CALSADEX_PROP_MAX || changeValue == 0)
        {
            return;
        }

        // The change is trimmed so the result stays between 0 and 100. For example, 95 plus 10
        // applies 5, and 3 minus 10 applies -3.
        if (property[propType] + changeValue < 0)
        {
            changeValue = -property[propType];
        }
        if (property[propType] + changeValue > 100)
        {
            changeValue = 100 - property[propType];
        }

        // If trimming leaves a change of zero, the method returns before any event or dirty flag.
        if (changeValue == 0)
        {
            return;
        }

        isDirty = true;
        property[propType] = property[propType] + changeValue;
        EventDispatcher.TriggerEvent<int, int, int>("OnUIChangeProp", propType, property[propType], changeValue);
        // Gaining energy also restores HP by the same trimmed amount, through a nested call that
        // skips the illness check.
        if(propType == Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY && changeValue > 0)
        {
            ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_HP, changeValue);
        }
        // Every applied change re-derives the state. The nested HP call runs its own FreshFeeling
        // first.
        FreshFeeling(checkIll);
    }

    public void ChangeState(int unitStatus)
    {
        // Setting the state it already has raises no event and sets no dirty flag.
        if (this.unitState == unitStatus)
        {
            return;
        }

        this.unitState = unitStatus;
        isDirty = true;
        EventDispatcher.TriggerEvent<int>("OnUIChangeState", unitState);
    }
    /// <summary>
    /// The order of checks decides the state. Weak stays weak, and HP 0 makes the unit weak. Ill
    /// stays ill, and hygiene below 50 makes it ill only when bCheckIll is set. Otherwise energy of
    /// 60 or more gives VERYGOOD and energy from 1 to 59 gives NORMAL. Energy 0 with HP above 0
    /// keeps the current state.
    /// </summary>
    public void FreshFeeling(bool bCheckIll)
    {
        if (IsWeak)
        {
            return;
        }

        if (!IsWeak && property[Common.CALSADEX_PROP.CALSADEX_PROP_HP] == 0)
        {
            ChangeState(MaoMiUnitStatus.MMUNIT_STATUS_WEAK);
            return;
        }

        if (IsIll)
        {
            return;
        }
        
        if (bCheckIll && property[Common.CALSADEX_PROP.CALSADEX_PROP_HYGIENE] < 50)
        {
            ChangeState(MaoMiUnitStatus.MMUNIT_STATUS_ILL);
            return;
        }
        
        if (property[Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY] >= 60)
        {
            ChangeState(MaoMiUnitStatus.MMUNIT_STATUS_VERYGOOD);
        }
        else if (property[Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY] > 0)
        {
            ChangeState(MaoMiUnitStatus.MMUNIT_STATUS_NORMAL);
        }
    }

    //定时器
    public void OnOneMinuteTick(int count = 1)
    {
        if (IsWeak)
        {
            return;
        }

        // Energy pays the drain first and HP pays any shortfall. For example, energy 4 with count
        // 6 takes 4 energy and 2 HP.
        int leftValue = property[Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY];
        int decValue = (leftValue >= count) ? count : leftValue;
        int strDecValue = (leftValue >= count) ? 0 : (count - leftValue);

        if (decValue > 0)
        {
            ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY, -decValue);
        }
        if (strDecValue > 0)
        {
            ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_HP, -strDecValue);
        }

    }

    public void On6MinuteTick()
    {
        if (IsWeak)
        {
            return;
        }

        isDirty = true;

        //小便
        xiaobianValue += 1;
        // Every fifth step adds one to xiaobianCount and resets the step; dabian needs ten steps.
        if (xiaobianValue >= genbianValue1)
        {
            xiaobianValue = 0;
            xiaobianCount += 1;
            EventDispatcher.TriggerEvent<int, int>("OnUIBianCount", 1, xiaobianCount);
        }
        //大便
        dabianValue += 1;
        if (dabianValue >= genbianValue2)
        {
            dabianValue = 0;
            dabianCount += 1;
            EventDispatcher.TriggerEvent<int, int>("OnUIBianCount", 2, dabianCount);
        }

        // Hygiene loss scales with the counts currently standing, not with this tick alone. For
        // example, two dabian counts take 4. Xiaobian counts matter only when there is no dabian
        // count. Because checkIll is true, hygiene below 50 can make the unit ill.
        if (dabianCount > 0)
        {
            ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_HYGIENE, -2 * dabianCount, true);
        } 
        else if (xiaobianCount > 0)
        {
            ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_HYGIENE, -1 * xiaobianCount, true);
        }

        
    }

    /// <summary>
    /// Offline catch-up: applies 6 minutes of decay per count, then adds count steps to both
    /// counters, and applies the HEAPTY penalty once.
    /// </summary>
    public void OnOffline6MinuteTick(int count)
    {
        if (count == 0)
        {
            return;
        }
        // The drain of six minutes per count runs before the weakness check, so a unit that turns
        // weak from the drain gets no counter changes.
        OnOneMinuteTick(6 * count);

        if (IsWeak)
        {
            return;
        }

        isDirty = true;

        //小便
        xiaobianValue += count;
        // Example: xiaobianValue 3 plus count 12 is 15, which adds 3 counts and leaves 0. A
        // dabianValue of 3 plus 12 adds 1 count and leaves 5.
        int addCount = xiaobianValue / genbianValue1;
        xiaobianValue = xiaobianValue % genbianValue1;
        xiaobianCount += addCount;

        EventDispatcher.TriggerEvent<int, int>("OnUIBianCount", 1, xiaobianCount);
        //大便
        dabianValue += count;
        addCount = dabianValue / genbianValue2;
        dabianValue = dabianValue % genbianValue2;
        dabianCount += addCount;

        EventDispatcher.TriggerEvent<int, int>("OnUIBianCount", 2, dabianCount);
        if (dabianCount > 0)
        {
            ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_HYGIENE, -2 * dabianCount, true);
        }
        else if (xiaobianCount > 0)
        {
            ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_HYGIENE, -1 * xiaobianCount, true);
        }
    }

    public void CleanBian(int type)
    {
        // Type 2 removes one dabian count, and any other type removes one xiaobian count. If there
        // is nothing to remove, a prompt is shown and nothing changes.
        if (type == 2)
        {
            if (this.dabianCount <= 0)
            {
                PromptShow.Show("不用打扫哦！");
                return;
            }
            isDirty = true;

            this.dabianCount -= 1;
            EventDispatcher.TriggerEvent<int, int>("OnUIBianCount", 2, dabianCount);
        }
        else
        {
            if (this.xiaobianCount <= 0)
            {
                PromptShow.Show("不用打扫哦！");
                return;
            }

            isDirty = true;
            this.xiaobianCount -= 1;
            EventDispatcher.TriggerEvent<int, int>("OnUIBianCount", 1, xiaobianCount);
        }
    }

    public void reqWorking(uint p1, uint p2, uint p3)
    {
        if (IsWeak)
        {
            PromptShow.Show("喵喵很虚弱哦！");
            return;
        }

        if (IsIll)
        {
            PromptShow.Show("喵喵生病了哦！");
            return;
        }

        // Energy must cover the cost p1 plus 20, so at least 20 remains after paying. For example,
        // a p1 of 30 needs 50 energy.
        if (GetEnergy() < p1+ 20)
        {
            PromptShow.Show("喵喵体力不足哦！");
            return;
        }

        if (this.miaowork != null)
        {
            PromptShow.Show("喵喵正在打工哦！");
            return;
        }
        // p1 is spent up front. p2 becomes the pay, and p3 becomes both the remaining seconds and
        // the maximum.
        ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY, -(int)p1);
        this.miaowork = new MiaoWork((int)p2, (int)p3, (int)p3);

        // The job is saved at once so that its end time survives a restart.
        Singleton<PlayerPrefsMgr>.instance.SaveMiaoWorkInfo(this.miaowork);
        EventDispatcher.TriggerEvent<bool>("OnUIWorking", true);
    }

    public void OnOneSecondTick()
    {
        if (this.miaowork != null)
        {
            // On the final tick the pay is given, the job is cleared and the stored work is marked
            // invalid, and only then is the UI told.
            if (this.miaowork.Tick())
            {
                this.miaowork.OnFinishWork();
                this.miaowork = null;
                Singleton<PlayerPrefsMgr>.instance.SaveMiaoWorkInfo(this.miaowork);
                EventDispatcher.TriggerEvent<bool>("OnUIWorking", false);
            }
        }
        if (isDirty)
        {
            isDirty = false;
            Singleton<PlayerPrefsMgr>.instance.SaveUserInfoData(this);
        }
    }

    public void OnRelive()
    {
        isDirty = true;
        // These ChangeProp calls run while the unit may still be weak, so FreshFeeling returns
        // early. The explicit ChangeState below then leaves the weak state. Each +100 is trimmed
        // so that it fills the property.
        ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_ENERGY, 100);
        ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_HYGIENE, 100);
        ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_MOOD, 100);
        ChangeProp(Common.CALSADEX_PROP.CALSADEX_PROP_HP, 100);
        this.ChangeState(MaoMiUnitStatus.MMUNIT_STATUS_VERYGOOD);
        this.dabianValue = 0;
        this.xiaobianValue = 0;

        // A count event fires only for a count that was above zero.
        if (dabianCount > 0)
        {
            dabianCount = 0;
            EventDispatcher.TriggerEvent<int, int>("OnUIBianCount", 2, dabianCount);
        }
        if (xiaobianCount > 0)
        {
            xiaobianCount = 0;
            EventDispatcher.TriggerEvent<int, int>("OnUIBianCount", 1, xiaobianCount);
        }
        PromptShow.Show("喵喵获得重生了哦！");
    }
}
