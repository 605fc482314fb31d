using System.Diagnostics;

class DosCommandOutput
{
    #region 公共方法

    #region Execute(输出DOS命令窗口的输出信息)
    /// <summary>
    /// 输出DOS命令窗口的输出信息
    /// </summary>
    /// <param name="dosCommand">DOS命令</param>
    /// <returns>DOS命令窗口的输出信息</returns>
    public static string Execute(string dosCommand, string Arguments)
    {
        return Execute(dosCommand, Arguments, 30000);

    }
    /// <summary>
    /// 输出DOS命令窗口的输出信息
    /// </summary>
    /// <param name="dosCommand">DOS命令</param>
    /// <param name="milliseconds">等待命令执行的时间（单位：毫秒），
    /// 如果设定为0, 则无限等待</param>
    /// <returns>DOS命令窗口的输出信息</returns>
    public static string Execute(string dosCommand, string Arguments, int milliseconds)
    {
        string output = ""; //输出字符串

        if (dosCommand != null && dosCommand != "")
        {
            Process process = new Process(); //创建进程对象
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = dosCommand;
            startInfo.Arguments = Arguments;
            startInfo.UseShellExecute = false;//这两个一定要设置好
            startInfo.RedirectStandardInput = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.CreateNoWindow = true;
            process.StartInfo = startInfo;

            try
            {
                if (process.Start())//开始进程
                {
                    //由于重定向了标准输出，所以不能采用process.WaitForExit(milliseconds)方法
                    //否则当输出缓冲区满了时，就会死锁
                    //正确的方法应该是在读取完标准输出后，再使用process.WaitForExit(millisecond)方法

                    output = process.StandardOutput.ReadToEnd();//读取进程的输出

                    if (milliseconds == 0)
                        process.WaitForExit();  //这里无限等待进程结束
                    else
                        process.WaitForExit(milliseconds); //等待进程结束，等待时间为指定的毫秒
                }
            }
            catch (System.Exception e)
            {
                output = e.Message;
            }
            finally
            {
                if (process != null)
                    process.Close();
            }
        }
        return output;
    }
    #endregion 

    #endregion
}
