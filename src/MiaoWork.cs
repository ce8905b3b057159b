/*
 * Counts down a paid job: param2 holds the remaining seconds, and param1 is paid through
 * LocalLogicMgr when the job finishes.
 */
using UnityEngine;

public class MiaoWork : WorkInterface
{
    public int param1;
    public int param2;
    public int maxTime;

    private uint configId;
    public MiaoWork(int _param1, int _param2, int _maxtime)
    {
        param1 = _param1;
        param2 = _param2;
        maxTime = _maxtime;
    }

        /// <summary>
        /// Returns true on the tick that reaches the end; a param2 of 3 finishes on the third tick.
        /// </summary>
        public bool Tick()
    {
        if (param2 > 1)
        {
            param2--;
            return false;
        }
        else
        {
            param2 = 0;
            return true;
        }
    }

    public void OnFinishWork()
    {
        Singleton<LocalLogicMgr>.instance.ChangeMoney(param1);
    }

	
}
