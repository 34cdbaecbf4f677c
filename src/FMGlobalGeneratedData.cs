/*
 * Keeps bytes in an in-memory array that grows or stays fixed, and reads and writes them through a
 * cursor, much like a memory stream. The fields origin, position, length and capacity are absolute
 * indexes into that array. GetLength, GetOffset and SetPosition subtract or add origin, so a
 * buffer over bytes 10 to 19 of an array reports length 10 and offset 0 when it starts. Writes
 * past the end extend length, grow the array through EnsureCapacity and SetCapacity when growth is
 * allowed, and zero-fill any gap left by seeking beyond the end. Close or Dispose marks the buffer
 * closed, and members that check the open flag then throw.
 */
using System;using System.Collections.Generic;using System.IO;using System.Linq;using System.Runtime.InteropServices;class MemoryBuffer:IDisposable{byte[]buffer;int origin;int position;int length;int capacity;bool expandable;bool writable;
/// <summary>
/// Only the size constructor sets expandable, so only buffers made empty or with a size can grow;
/// buffers wrapping a caller's array keep that array and its capacity. exposable is set only by the
/// size constructor, or by the five-argument one when its last flag is true. The range constructor
/// needs a non-negative offset and count whose sum fits the array: for a 16-byte array, offset 4
/// with count 12 passes and count 13 throws.
/// </summary>
bool exposable;bool isOpen;bool disposed;public MemoryBuffer():this(0){}public MemoryBuffer(int a){if(a< 0){throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982733246),StringResolver.ResolveString(982733261))
;}buffer=new byte[a ];capacity=a;expandable=true;writable=true;exposable=true;origin=0;isOpen=true;}public MemoryBuffer(byte[]a):this(a,true){}public MemoryBuffer(byte[]a,bool b){if(a==null){throw
new ArgumentNullException(StringResolver.ResolveString(982733303),StringResolver.ResolveString(982733049));}buffer=a;length=capacity=a.Length;writable=b;exposable=false;origin=0;isOpen=true;}public MemoryBuffer(byte[]a,int b,
int c):this(a,b,c,true,false){}public MemoryBuffer(byte[]a,int b,int c,bool d):this(a,b,c,d,false){}public MemoryBuffer(byte[]a, int b,int c,bool d,bool e){if(a==
null){throw new ArgumentNullException(StringResolver.ResolveString(982733303),StringResolver.ResolveString(982733049));}if(b<0){throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982733316),StringResolver.
ResolveString(982733086));}if(c< 0){throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982733328),StringResolver.ResolveString(982733086));}if(a.Length-b< c){throw new ArgumentException(
StringResolver.ResolveString(982733136));}buffer=a;origin=position=b;length=capacity=b+c;writable=d;exposable=e;expandable=false;isOpen=true;}public bool CanRead(){return isOpen;}public bool CanSeek(){return isOpen;}public
bool CanWrite(){return writable;}public void Close(){ReleaseBuffer(true);GC.SuppressFinalize(this);}public void Dispose(
){Close();}protected void ReleaseBuffer(bool a){if(!disposed){if(a){isOpen=false;writable=false;expandable=false;}disposed=true;}}bool
EnsureCapacity(int a){if(a<0){throw new IOException(StringResolver.ResolveString(982733340));}if(a>capacity){int b=a;if(b<256){b=256;}if(b<capacity*2){b=capacity*2;}SetCapacity(b);
// EnsureCapacity returns true only when it reallocated. The new size is the request, raised to at
// least 256 and to at least twice the old capacity: capacity 300 with a request for 301 gives 600,
// and capacity 0 with a request for 10 gives 256. Writers use a true result to skip Array.Clear,
// because the new array from SetCapacity is zero past the old length. A negative request, such as
// an overflowing position plus count, throws IOException. GetBuffer refuses buffers that are not
// exposable, while the internal GetRawBuffer returns the array in every case.
return true;}return false;}public void Flush(){}public byte[]GetBuffer(){if(!exposable){throw new UnauthorizedAccessException(StringResolver.ResolveString(
982733366));}return buffer;}internal byte[]GetRawBuffer(){ return buffer;}internal void GetBounds(out int a, out int b){ if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}
// GetBounds gives origin and the absolute end index, not a count. ReadInt32 moves position forward
// by four before it checks, then decodes little-endian, so bytes 78 56 34 12 give 0x12345678. If
// fewer than four bytes remain, it sets position to the end and throws. AdvanceRead skips no more
// than the bytes left, never a negative count, and returns how many it skipped.
a=origin;b=length;}internal int GetPosition(){if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}return position;}internal int ReadInt32(){if(!isOpen){throw new Exception(StringResolver.ResolveString(
982733407));}int a;position=a=position+4;int b=a;if(b>length){position=length;throw new Exception(StringResolver.ResolveString(982733431));}return buffer[b-4]|buffer[b-3]<<8 |buffer[b -2]<<16|buffer[b-1]<<24;
}internal int AdvanceRead(int a){if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}int b= length-position;if(b>a){b=a;}if(b<0){b=0;}position+=b;return b;}public int
GetCapacity(){if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}return capacity-origin;}public void SetCapacity(int a){
// A capacity change needs an expandable buffer and a size no smaller than the absolute end index.
// It copies bytes from index 0 up to length, and a size of zero leaves the array null. Further on,
// Read and Write copy up to eight bytes in a loop and use Buffer.BlockCopy for larger spans. Read
// returns only the bytes that remain, so it returns 0 at the end. SetLength zeroes newly exposed
// bytes and moves position back when it lies past the new end.
if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}if(a!=capacity){if(!expandable){throw new Exception(StringResolver.ResolveString(982733450));}if(a<length){throw new
ArgumentOutOfRangeException(StringResolver.ResolveString(982733482),StringResolver.ResolveString(982733493));}if(a>0){byte[]b=new byte[a];if(length>0){Buffer.BlockCopy(buffer, 0,b,0,length);}buffer=
b;}else{buffer=null;}capacity=a;}}public long GetLength(){if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}return length-origin;}public long GetOffset(){if(!isOpen){throw
new Exception(StringResolver.ResolveString(982733407));}return position-origin;}public void SetPosition(long a){if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}if(a<0){throw new
ArgumentOutOfRangeException(StringResolver.ResolveString(982733532),StringResolver.ResolveString(982733086));}if(a>int.MaxValue){throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982733543),
StringResolver.ResolveString(982733554));}position=origin+(int)a;}public int Read([In]  [Out] byte[]a,int b,int c){if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}if(a==
null){throw new ArgumentNullException(StringResolver.ResolveString(982733595),StringResolver.ResolveString(982733049));}if(b<0){throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982733606),StringResolver.
ResolveString(982733086));}if(c< 0){throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982733617),StringResolver.ResolveString(982733086));}if(a.Length-b< c){throw new ArgumentException(
StringResolver.ResolveString(982733136));}int d=length-position;if(d> c){d=c;}if(d<= 0){return 0;}if(d<=8){int e=d;while(--e>=0){a[b+e]=buffer[position+e];}}else{Buffer.BlockCopy(buffer,
position, a,b,d);}position+=d;return d;}public int ReadByte(){if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}if(position>=length){return-1;}return buffer[position++];}public
long Seek(long a,SeekOrigin b){if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}if(a>int.MaxValue){throw new ArgumentOutOfRangeException(StringResolver.ResolveString(
982733628),StringResolver.ResolveString(982733554));}switch(b){case SeekOrigin.Begin:if(a<0){throw new IOException(StringResolver.ResolveString(982733639));}position=origin+(int)a;break;case SeekOrigin.
Current:if(a+position<origin){throw new IOException(StringResolver.ResolveString(982733639));}position+=(int)a;break;case SeekOrigin.End:if(length+a<origin){throw new IOException(StringResolver.ResolveString(
982733639));}position= length+(int)a;break;default:throw new ArgumentException(StringResolver.ResolveString(982733667));}return position;}public void SetLength(long a){if(!writable){throw new
Exception(StringResolver.ResolveString(982733700));}if(a>int.MaxValue){throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982733724),StringResolver.ResolveString(982733554));}if (a<0||a>int.
MaxValue-origin){throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982733735),StringResolver.ResolveString(982733554));}int b=origin+(int)a;bool c=EnsureCapacity(b);if(!c&&b>length){Array.Clear(
buffer,length,b-length);}length= b;if(position>b){position=b;}}public byte[]ToArray(){byte[]a=new byte[length-origin ];Buffer.BlockCopy(buffer, origin,a,0,length-origin
);return a;}public void Write(byte[]a,int b,int c){if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}if(!writable){throw new Exception(StringResolver.ResolveString(982733700));
}if(a==null){throw new ArgumentNullException(StringResolver.ResolveString(982733746),StringResolver.ResolveString(982733049));}if(b< 0){throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982733757),
StringResolver.ResolveString(982733086));}if(c<0){throw new ArgumentOutOfRangeException(StringResolver.ResolveString(982733768),StringResolver.ResolveString(982733086));}if(a.Length-b< c){throw new ArgumentException
(StringResolver.ResolveString(982733136));}int d=position+c;if(d< 0){throw new IOException(StringResolver.ResolveString(982733340));}if(d> length){bool e=position>length;if(d> capacity){bool g=EnsureCapacity(d);if(g){e=
false;}}if(e){Array.Clear(buffer,length,d-length);}length=d;}if(c<=8){int i=c;while (--i>=0){buffer[position+i]=a[b+i];}}else{Buffer.BlockCopy(a,b,buffer,position,c);}position=d;
}public void WriteByte(byte a){if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}if(!writable){throw new Exception(StringResolver.ResolveString(982733700));}if(position>= length){int b=
position+1;bool c=position>length;if(b>=capacity){bool d=EnsureCapacity(b);if(d){c=false;}}if(c){Array.Clear(buffer,length,position-length);}length=b;}buffer[position++]=a;}public void
WriteTo(Stream a){if(!isOpen){throw new Exception(StringResolver.ResolveString(982733407));}if(a==null){throw new ArgumentNullException(StringResolver.ResolveString(982733779),
StringResolver.ResolveString(982733790));}a.Write(buffer,origin,length-origin);}}
