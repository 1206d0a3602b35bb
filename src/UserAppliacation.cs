/*
 * Keeps a moving average of recent float samples in a per-instance buffer, so one instance should
 * feed a single stream with a constant window size.
 */
using System;
using System.Windows.Forms;

namespace WindowsFormsApp1
{
    public class UserAppliacation
    {
        public float SoftAverageX(float v, int num)
        {
            // Each pass stores v at flowBuf[num] and then shifts left, so the window moves one
            // slot and v ends at flowBuf[num-1]; num must stay below 1024.
            for (int j = 0; j < num; j++)
            {
                flowBuf[num] = Convert.ToDouble(v);
                flowBuf[j] = flowBuf[j + 1];
            }
            //将原始流量值写入缓冲区处理，作滤波处理
            flowCountTotally++;
            flowTotally = 0;

            {
                // Until num samples arrive, the zero-filled slots add nothing and the sum is
                // divided by the count, so num 3 with samples 3 then 6 gives 3 then 4.5.
                if (flowCountTotally <= num)
                {
                    for (int j = 0; j < num; j++)
                        flowTotally = flowBuf[j] + flowTotally;        //将数组中的数求和
                    return Convert.ToSingle(flowTotally / flowCountTotally);
                }
                else
                {
                    // Capping the count keeps it at num.
                    flowCountTotally = num;

                    for (int j = 0; j < num; j++)
                        flowTotally = flowBuf[j] + flowTotally;        //将数组中的数求和
                    return Convert.ToSingle(flowTotally / num);
                }
            }
        }
        private double flowTotally;
        private double flowCountTotally = 0;
        private double[] flowBuf = new double[1024];
    }
}
