/*
 * Runs an action later on the thread of the view, once idle or after a delay; each call returns
 * an action that cancels it.
 */
using System;

namespace Bramelio.LongList
{
    public interface IScheduler
    {
        Action Schedule(Action action);
        Action Schedule(Action action, int delayMs);
    }
}
