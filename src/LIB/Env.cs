/*
 * Reads and writes settings in an Env.ini file in the working directory through the Win32
 * profile-string functions.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace SOLMERIO.LIB
{
    public static class Env
    {
        /// <summary>
        /// Computed once when the class is first used, so a later change of the current directory
        /// does not move the file.
        /// </summary>
        public static string FilePath = (Directory.GetCurrentDirectory() + @"\Env.ini");
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        public static void GetEnv(string section, string key, StringBuilder temp)
        {
            // Reads what fits in temp's capacity (at most Capacity - 1 characters); a missing key
            // or file leaves an empty string.
            GetPrivateProfileString(section, key, "", temp, temp.Capacity, FilePath);
        }

        public static void SetEnv(string section, string key, string temp)
        {
            // Writes the value under the given section and key of that same file.
            WritePrivateProfileString(section, key, temp, FilePath);

        }
    }

}
