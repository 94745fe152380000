/*
 * Sends warnings and fatal errors to the callbacks given to Init. Once Init has run, every Unity
 * log message is also prefixed with device details and sent to the server through
 * ErrorServerRequest, but only while Config.IsLogError is set and only once per distinct text.
 * Fatal also sets a flag that IsFatal reports, and Assert turns a false condition into Fatal.
 */
using System;
using System.Collections.Generic;
using App.Server;
using Assets.Scripts.Config;
using UnityEngine;

namespace App.Errors
{
    /// <summary>
    /// Помошник обработки ошибок.
    /// </summary>
    public static class Error
    {
        /// <summary>
        /// Set by Fatal and never cleared in this class, so IsFatal stays true for the rest of the
        /// run.
        /// </summary>
        private static bool _isFatal = false;

        private static Action<string> _onWarning = null;
        private static Action<string> _onFatal = null;

        /// <summary>
        /// Every log string already sent. It grows for the whole run and is only used to skip
        /// duplicates.
        /// </summary>
        private static List<string> _sendErrors = new List<string>();

        /// <summary>
        /// Инициализировать обработчик ошибок.
        /// </summary>
        /// <param name="onWarning">Обработчик не фатальных ошибок.</param>
        /// <param name="onFatal">Обработчик фатальных ошибок.</param>
        public static void Init(Action<string> onWarning, Action<string> onFatal)
        {
            _onWarning = onWarning;
            _onFatal = onFatal;
            // From here on HandleLog receives every Unity log message, including the Debug.Log in
            // Fatal.
            Application.RegisterLogCallback(HandleLog);
        }

        private static void HandleLog(string condition, string stacktrace, LogType type)
        {
            // The whole string, stack trace included, is the duplicate key, so the same message
            // from a different stack is sent again.
            var log = GetSystemInfo() + " " + condition + " " + stacktrace + " " + type;

            if (Config.IsLogError && !_sendErrors.Contains(log))
            {
                _sendErrors.Add(log);
                ErrorServerRequest.Log(log);
            }
        }

        private static string GetSystemInfo()
        {
            // The values and the next labels are joined with no separator, for example
            // "...Platform: AndroidOS: ...".
            return "Device id: " + SystemInfo.deviceUniqueIdentifier + "Platform: " + Application.platform + "OS: " +
                   SystemInfo.operatingSystem + "Memory size: " + SystemInfo.systemMemorySize;
        }

        /// <summary>
        /// Сообщить об информации.
        /// ПРИМЕЧАНИЕ: пока ничего не делает.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        public static void Info(string message)
        {
        }

        /// <summary>
        /// Сообщить о предупреждении.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        public static void Warning(string message)
        {
            // If Init has not run or a null handler was given, the warning is dropped.
            if (_onWarning != null)
                _onWarning(message);
        }

        /// <summary>
        /// Сообщить о критической ошибке.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        public static void Fatal(string message)
        {
            // After Init this line also passes through HandleLog, so the fatal text can reach the
            // server before the handler runs.
            Debug.Log("Fatal error: " + message);
            _isFatal = true;

            if (_onFatal != null)
                _onFatal(message);
        }

        public static void Assert(bool condition, string message)
        {
            if (condition)
                return;

            Fatal(message);
        }

        public static bool IsFatal()
        {
            return _isFatal;
        }
    }
}
