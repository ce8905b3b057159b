/*
 * Reuses the most recently pushed item on Pop and calls the subclass's Create only when the stack
 * is empty; Dispose just empties the stack.
 */
using System.Collections.Generic;

public abstract class StackPool<T>
{
    protected Stack<T> mPools = new Stack<T>();

    public virtual T Pop()
    {
        if (this.mPools.Count > 0)
        {
            return this.mPools.Pop();
        }
        else
        {
            return this.Create();
        }
    }

    protected abstract T Create();

    public virtual void Push(T sm)
    {
        this.mPools.Push(sm);
    }

    public virtual void Dispose()
    {
        this.mPools.Clear();
    }
}
