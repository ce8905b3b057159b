/// <summary>
/// The cat's states as MaoMiUnitInfo.unitState holds them, in CTableEnum's StatusType order:
/// IdleFSM picks its idle state by this index and the state table names them.
/// </summary>
public static class MaoMiUnitStatus
{
    public const int MMUNIT_STATUS_VERYGOOD = (int)StatusType.StatusType_Happy;
    public const int MMUNIT_STATUS_NORMAL = (int)StatusType.StatusType_Normal;
    public const int MMUNIT_STATUS_ILL = (int)StatusType.StatusType_Ill;
    public const int MMUNIT_STATUS_WEAK = (int)StatusType.StatusType_Weak;
}
