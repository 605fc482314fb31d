using System.Windows;
using System.Windows.Forms;
using seltetor;

namespace seltetor
{
	/// <summary>
	/// 波形定时器类
	/// </summary>
	public class QsTimer
	{
        //使用情况,带时间指定和间隔指定
        public ETimeType timeType; //时间类型
        /// <summary>
        /// Read as a time or an index according to timeType.
        /// </summary>
        public double time; //时间点或代表时间点的数组下标，浮点，以便兼容ETS数组中的index
        public int interval; //间隔,绝对时间间隔
		/// <summary>
		/// -1 until a channel is assigned.
		/// </summary>
		public int chindx = -1; // 通道
    }
}
