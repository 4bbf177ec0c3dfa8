/*
 * Plain holder pairing a thread with target, status and loop-value strings.
 */
using System.Threading;

namespace Pelrevan.CONEXPSD.AppletToolBox
{
    public class ThreadInfo
    {
        public Thread m_threadForCycle;
        public string m_targetValue;
        public string m_listBoxStatusValue;
        public string m_currentLoopValue;
    }
}
