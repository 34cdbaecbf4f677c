/*
 * A plain record of a name, memory address and type. It derives from NSObject so Cocoa table code
 * can handle it.
 */
using System;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace galmeTo
{
    public class RecentItem : NSObject
    {
        public string Name { get; set; }
        public int MemoryAddress { get; set; }
        public string Type { get; set; }
        public RecentItem(int memoryAdd,  string name, string type)
        {
            MemoryAddress = memoryAdd;
            Name = name;
            Type = type;
        }
    }
}
