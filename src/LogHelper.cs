/*
 * Wraps two log4net loggers behind static methods, one for plain information and one for errors
 * with their exception. SetConfig should run before any write so that log4net reads its XML
 * settings, either from the application configuration or from a given file. Each write first
 * checks its logger's level and drops the message when that level is off.
 */
using System;
using System.IO;
using log4net;
using log4net.Config;

namespace GalvaLin
{
    public class LogHelper
    {
        // 定义loginfo、logerror分别为记录普通信息和异常信息的日志记录器。
        public readonly static ILog loginfo = LogManager.GetLogger("loginfo");
        public readonly static ILog logerror = LogManager.GetLogger("logerror");
        /// <summary>
        /// The constructor is private, so the class is used only through its static members.
        /// </summary>
        private LogHelper()
        { }
        public static void SetConfig()
        {
            log4net.Config.XmlConfigurator.Configure();
        }
        public static void SetConfig(FileInfo configFile)
        {
            log4net.Config.XmlConfigurator.Configure(configFile);
        }

        /// <summary>
        ///  记录普通日志，如一些业务流程步骤信息等
        /// </summary>
        public static void WriteLog(string info)
        {
            if (loginfo.IsInfoEnabled)
            {
                loginfo.Info(info);
            }
        }
        /// <summary>
        /// 记录异常日志
        /// </summary>
        public static void WriteLog(string info, Exception se)
        {
            if (logerror.IsErrorEnabled)
            {
                logerror.Error(info, se);
            }
        }
    }
}
