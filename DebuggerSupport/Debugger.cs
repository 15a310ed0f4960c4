/*
 * Formats a message with String.Format and passes it to the Win32 OutputDebugString call in
 * kernel32, discarding any exception from formatting or the native call.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace DebuggerSupport
{
    public class Debugger
    {
        [DllImport("kernel32.dll")]
        static extern void OutputDebugString(string lpOutputString);

        public static void OutputDebugStringVarArg(string format, params object[] args)
        {
            try
            {
                OutputDebugString(String.Format(format, args));
            }
            catch (Exception)
            {

            }
        }
    }
}
