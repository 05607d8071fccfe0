/*
 * Static extension helpers that forward to Unity's LogFormat, LogWarningFormat and LogErrorFormat,
 * prefixing each message with the caller's type name and, for the UO variants, a Unity object's
 * name and instance ID. Every public method carries Conditional("DEBUG"), so the compiler drops
 * calls to it unless DEBUG is defined where the call is made. The public flags for normal, warning
 * and error messages are checked first and can turn a level off at runtime. Prefixes are built by
 * formatUO and formatWithType, which call init to learn once whether the code runs in the editor,
 * where rich-text color tags are added.
 */
using System;
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace FenleVo.DebugExt
{
    public static class LogHelper
    {
        /// <summary>
        /// Set only after isEditor is read without an exception, so a failed read is retried on the
        /// next format call.
        /// </summary>
        private static bool _isInit;
        /// <summary>
        /// Stays false until init succeeds, so the plain prefix without color tags is used until
        /// then.
        /// </summary>
        private static bool _isEditorMode;

        private static void init()
        {
            if (!_isInit)
            {
                try
                {
                    _isEditorMode = UnityEngine.Application.isEditor;
                    _isInit = true;
                }
                catch(System.Exception) { }
            }
        }

        /// <summary>
        /// Puts the object's name and instance ID before the format string. Outside the editor an
        /// object named Player with ID 1234 gives "&lt;Player - 1234&gt; " followed by the format.
        /// </summary>
        private static string formatUO(UnityEngine.Object uo, string format)
        {
            init();
            if (_isEditorMode)
            {
                return "<color=teal>" + uo.name + " - " + uo.GetInstanceID() + "</color> " + format;
            }
            return "<" + uo.name + " - " + uo.GetInstanceID() + "> " + format;
        }

        /// <summary>
        /// A null object is passed on as a null type, which formatWithType prints as NULL.
        /// </summary>
        private static string formatWithObjType(object o, string format)
        {
            return formatWithType((o == null) ? null : o.GetType(), format);
        }

        /// <summary>
        /// Outside the editor a type named Foo gives "[Foo] " followed by the format.
        /// </summary>
        private static string formatWithType(Type t, string format)
        {
            init();
            if (_isEditorMode)
            {
                return "<color=darkblue>[<b>" + ((t == null) ? "NULL" : t.Name) + "</b>] </color>" + format;
            }
            return "[" + ((t == null) ? "NULL" : t.Name) + "] " + format;
        }

        /// <summary>
        /// Public and mutable, read at the start of each call, so setting one to false silences
        /// that level from then on.
        /// </summary>
        public static bool logNormal = true;
        public static bool logWarning = true;
        public static bool logError = true;

        [Conditional("DEBUG")]
        public static void DebugLogFormat(this object o, string format, params object[] args)
        {
            if (!logNormal) { return; }
            // A Unity object is also passed to Unity as the log context. This branch is checked
            // before the Type branch.
            if (o is UnityEngine.Object)
            {
                Debug.LogFormat(o as UnityEngine.Object, formatWithObjType(o, format), args);
            }
            else if (o is System.Type)
            {
                UnityEngine.Debug.LogFormat(formatWithType(o as Type, format), args);
            }
            else
            {
                UnityEngine.Debug.LogFormat(formatWithObjType(o, format), args);
            }
        }

        [Conditional("DEBUG")]
        public static void DebugLogFormat<T>(string format, params object[] args)
        {
            if (!logNormal) { return; }
            UnityEngine.Debug.LogFormat(formatWithType(typeof(T), format), args);
        }

        /// <summary>
        /// Same dispatch as DebugLogFormat, but gated by logError.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugLogErrorFormat(this object o, string format, params object[] args)
        {
            if (!logError) { return; }
            if (o is UnityEngine.Object)
            {
                Debug.LogErrorFormat(o as UnityEngine.Object, formatWithObjType(o, format), args);
            }
            else if (o is System.Type)
            {
                UnityEngine.Debug.LogErrorFormat(formatWithType(o as Type, format), args);
            }
            else
            {
                UnityEngine.Debug.LogErrorFormat(formatWithObjType(o, format), args);
            }
        }

        [Conditional("DEBUG")]
        public static void DebugLogErrorFormat<T>(string format, params object[] args)
        {
            if (!logError) { return; }
            UnityEngine.Debug.LogErrorFormat(formatWithType(typeof(T), format), args);
        }


        /// <summary>
        /// Same dispatch as DebugLogFormat, but gated by logWarning.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugLogWarningFormat(this object o, string format, params object[] args)
        {
            if (!logWarning) { return; }
            if (o is UnityEngine.Object)
            {
                Debug.LogWarningFormat(o as UnityEngine.Object, formatWithObjType(o, format), args);
            }
            else if (o is System.Type)
            {
                UnityEngine.Debug.LogWarningFormat(formatWithType(o as Type, format), args);
            }
            else
            {
                UnityEngine.Debug.LogWarningFormat(formatWithObjType(o, format), args);
            }
        }

        [Conditional("DEBUG")]
        public static void DebugLogWarningFormat<T>(string format, params object[] args)
        {
            if (!logWarning) { return; }
            UnityEngine.Debug.LogWarningFormat(formatWithType(typeof(T), format), args);
        }


        [Conditional("DEBUG")]
        public static void DebugUOLogFormat(this UnityEngine.Object uo, string format, params object[] args)
        {
            if (!logNormal) { return; }
            // The type tag wraps the object tag. Outside the editor a GameObject named Enemy with
            // ID 42 gives "[GameObject] <Enemy - 42> " followed by the format.
            Debug.LogFormat(uo, formatWithObjType(uo, formatUO(uo, format)), args);
        }

        [Conditional("DEBUG")]
        public static void DebugUOLogFormat(this object o, UnityEngine.Object uo, string format, params object[] args)
        {
            if (!logNormal) { return; }
            if (o is Type)
            {
                Debug.LogFormat(uo, formatWithType(o as Type, formatUO(uo, format)), args);
            }
            else
            {
                Debug.LogFormat(uo, formatWithObjType(o, formatUO(uo, format)), args);
            }
        }

        /// <summary>
        /// Same prefix as DebugUOLogFormat, but a warning gated by logWarning.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugUOLogWarningFormat(this UnityEngine.Object uo, string format, params object[] args)
        {
            if (!logWarning) { return; }
            Debug.LogWarningFormat(uo, formatWithObjType(uo, formatUO(uo, format)), args);
        }

        [Conditional("DEBUG")]
        public static void DebugUOLogWarningFormat(this object o, UnityEngine.Object uo, string format, params object[] args)
        {
            if (!logWarning) { return; }
            if (o is Type)
            {
                Debug.LogWarningFormat(uo, formatWithType(o as Type, formatUO(uo, format)), args);
            }
            else
            {
                Debug.LogWarningFormat(uo, formatWithObjType(o, formatUO(uo, format)), args);
            }
        }

        /// <summary>
        /// Same prefix as DebugUOLogFormat, but an error gated by logError.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugUOLogErrorFormat(this UnityEngine.Object uo, string format, params object[] args)
        {
            if (!logError) { return; }
            Debug.LogErrorFormat(uo, formatWithObjType(uo, formatUO(uo, format)), args);
        }

        [Conditional("DEBUG")]
        public static void DebugUOLogErrorFormat(this object o, UnityEngine.Object uo, string format, params object[] args)
        {
            if (!logError) { return; }
            if (o is Type)
            {
                Debug.LogErrorFormat(uo, formatWithType(o as Type, formatUO(uo, format)), args);
            }
            else
            {
                Debug.LogErrorFormat(uo, formatWithObjType(o, formatUO(uo, format)), args);
            }
        }

    }
}
