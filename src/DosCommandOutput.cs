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
        // Default wait of 30000 ms, that is 30 seconds.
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

        // A null or empty command returns "" without starting a process.
        if (dosCommand != null && dosCommand != "")
        {
            Process process = new Process(); //创建进程对象
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = dosCommand;
            startInfo.Arguments = Arguments;
            // Redirecting standard output requires UseShellExecute to be false.
            startInfo.UseShellExecute = false;//这两个一定要设置好
            startInfo.RedirectStandardInput = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.CreateNoWindow = true;
            process.StartInfo = startInfo;

            try
            {
                if (process.Start())//开始进程
                {
                    //由于重定向了标准输出，标准输出须在等待的同时读取，否则当输出缓冲区满了时，就会死锁
                    //读取在后台进行，等待时间对读取同样有效；到时未读完则输出为空

                    System.Threading.Tasks.Task<string> read = process.StandardOutput.ReadToEndAsync();//读取进程的输出

                    if (milliseconds == 0)
                        read.Wait();  //这里无限等待进程结束
                    else
                        read.Wait(milliseconds); //等待进程结束，等待时间为指定的毫秒
                    // On timeout the result is "" and the process keeps running; Close only
                    // releases this object's resources. An exception's message is returned as if
                    // it were output.
                    if (read.IsCompleted)
                        output = read.Result;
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
