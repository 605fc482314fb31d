using System;

namespace seltetor.common
{
    public class keygo
    {
        public static double starttime = 0;
        public static double endtime = 0;
        public static bool board = false;
        public static void init()
        {
            try
            { board = true;
                if (board)
                {
                    starttime = qs.com.Fun.DateTimeToUTC(DateTime.Now);
                    // The end is 1000*60*60*24 = 86,400,000 after the start, which is one day when
                    // DateTimeToUTC counts in milliseconds.
                    endtime = starttime + 1000 * 60 * 60 * 24;
                }
                else
                {
                    CShowLog.msg("没有得到授权,请将正确的授权文件(key.at)拷贝到程序安装目录", EConfigLogLevel.必须4);
                }
            }
            catch
            {
                CShowLog.msg("授权文件不正确,请将正确的授权文件(key.at)拷贝到程序安装目录", EConfigLogLevel.必须4);
            }
        }
    }
}
