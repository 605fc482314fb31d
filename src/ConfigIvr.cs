/*
 * Holds the list of voice flow definitions and finds one by its name.
 */
using System;
using System.Collections;

namespace seltetor
{
    /// <summary>
    /// ivr
    /// </summary>
    [Serializable]
    public class ConfigIvr
    {
        /// <summary>
        /// 语音流程
        /// </summary>
        private ArrayList ivrList = new ArrayList();
        /// <summary>
        /// 语音流程
        /// </summary>
        public ArrayList IvrList
        {
            get { return ivrList; }
            set { ivrList = value; }
        }

        public ConfigIvrFile getivr(string name) 
        {
            for (int i = 0; i < ivrList.Count; i++)
			{
                ConfigIvrFile cif = (ConfigIvrFile)ivrList[i];
                // The name must match exactly, including case; the first flow with that name is
                // returned, or null when none has it.
                if (cif.Flowname.Equals(name))
                {
                    return cif;
                }
            }
            return null;
        }
    }
}
