/*
 * Turns pairs of cumulative counter readings into a percentage. Each reading is compared with the
 * one stored from the call before. The two fields hold that previous pair and start at zero, so
 * the first call measures against zero.
 */
using System;

namespace Collector
{
    public class PerfPercentageTimer      
    {
        // % Processor Time
        public ulong m_ulPercentTime;
        public ulong m_ulPercentTimeBase;
    
        /// <summary>
        /// Example: stored 1000/10000, new 1500/12000 gives 100*500/2000 = 25. A counter that goes
        /// down gives a delta of 0, an unchanged base returns 0, and any result above 100 also
        /// becomes 0.
        /// </summary>
        internal short Calculate(UInt64 ulPercentTime, UInt64 ulPercentTimeBase)
        {
            UInt64 ullPercentTimeDelta = 0;
            UInt64 ullPercentTimeBaseDelta = 0;
            double dblResult = 0;
            
            Int16 nReturn = 0;
    
            if (ulPercentTime >= m_ulPercentTime) 
                ullPercentTimeDelta = ulPercentTime - m_ulPercentTime;
     
            if (ulPercentTimeBase >= m_ulPercentTimeBase) 
                ullPercentTimeBaseDelta = ulPercentTimeBase - m_ulPercentTimeBase;
    
            if (ullPercentTimeBaseDelta > 0)
            {
                dblResult = (double)(100 * ullPercentTimeDelta) / (double)ullPercentTimeBaseDelta;
            }
    
            m_ulPercentTime = ulPercentTime;
            m_ulPercentTimeBase = ulPercentTimeBase;
    

            try
            {
                nReturn = (Int16)dblResult;
            }
            catch(System.OverflowException)
            {
                //swallow this error
            }

            if (nReturn > 100) 
                nReturn = 0;

            return nReturn;
        }
    }
}
