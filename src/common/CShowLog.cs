using System;
using System.Text;


namespace seltetor.common
{
    public class CShowLog
    {
        public CShowLog()
        { }

        //显示日志 只增加不清除
        //遵守日志等级
        private static StringBuilder sb = new StringBuilder();
        public static void msg(string msg, EConfigLogLevel logLevel)
        {
            //设置的级别大于等于现在的级别才记录
            if (logLevel.CompareTo(Program.config.Loglevel) >= 0)
            {
                lock (sb)
                {
                    // Past 102400 characters the buffer is written to the log file and emptied
                    // before appending. clear takes the same lock again, which Monitor allows on
                    // one thread.
                    if (sb.Length > 102400)
                    {
                        clear();
                    }
                    sb.Append(msg + "\r\n");
                }
            }
        }

        public static void clear()
        {
            lock (sb)
            {
                qs.file.Log.write(sb.ToString());
                sb.Length = 0;
            }
        }

        public static string getmsg()
        {
            lock (sb)
            {
                if (sb.Length > 0)
                {
                    string cc = sb.ToString();
                    clear();
                    return cc;
                }
                else
                {
                    return "";
                }
            }
        }

    }
}
