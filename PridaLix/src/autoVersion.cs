/*
 * Holds the build version text as one public static string.
 */
using System;

namespace PridaLix
{
    public class autoVersion
    {
        public static String Build_Version_BT = "9.1.5.7.20240403.R5";
    }

}
