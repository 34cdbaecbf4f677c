/*
 * Wraps a key with a display string; exporting Value as description lets Cocoa show that string
 * for this object.
 */
using MonoMac.Foundation;

namespace galmeTo
{
	public class ComboObjectValue : NSObject
	{
		object _key;
		string _value;
		public ComboObjectValue (object key, string value) 
		{
			_key = key;
			_value = value;
			
		}
		
		public object Key {
			get { return _key; }
		}
		
		[Export("description")]
		public string Value { 
			get { return _value; } 
			set { _value = value; }
		}
	}
}
