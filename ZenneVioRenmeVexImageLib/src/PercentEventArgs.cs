/*
 * Holds the target file path and an integer percentage for copy progress; CopyVideo creates one
 * after each chunk it writes, and both values are fixed when the object is built.
 */
using System;

namespace ZenneVio.RenmeVex.ImageLib
{
   public class PercentEventArgs:EventArgs
    {
        private int curPercent;
        private string fileName = string.Empty;
        public PercentEventArgs(string fiName, int percent)
        {
            fileName = fiName;
            curPercent = percent;
        }

        /// <summary>
        /// 复制文件名
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// 当前进度
        /// </summary>
        public int CurrentPercent
        {
            get { return curPercent; }
        }
    }
}
