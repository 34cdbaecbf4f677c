/*
 * Groups a Process, a pointer, a FileStream, address ints and version fields as public fields,
 * with no methods or checks. Each field starts at 0, null or false until a caller sets it.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace ZalsaTia.ProcessFunctions
{
    internal class GameProcess
    {
        public int BaseAddress;
        public int StartPoint;
        public int EndPoint;
        public IntPtr Pointer;
        public Process Process;
        public FileStream fileStream;
        public string FileName;
        public string VersionDescription;
        public ValidationMode accessMethod;
        public bool isWSM;
    }
}
