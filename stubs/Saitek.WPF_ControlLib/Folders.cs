// Stand-in for the host library's folder list: the machine's folders for profiles and for installed programs.
using System;
using System.IO;

namespace Saitek
{
    public static class Folders
    {
        public static string GalraZoRoot => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "GalraZo");
        public static string GalraZoProgramsRoot => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "GalraZo");
    }
}
